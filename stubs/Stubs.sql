-- Tables of the stand-ins in stubs/: the named sequences of SequenceGenerator and the
-- memberships that the org stand-in answers from (F_ORG_TYPE 2 department, 3 role).
CREATE TABLE T_SEQUENCE (
    F_NAME TEXT PRIMARY KEY,
    F_VALUE INTEGER NOT NULL
);

CREATE TABLE T_ORG_MEMBER (
    F_ORG_TYPE INTEGER NOT NULL,
    F_ORG_ID INTEGER NOT NULL,
    F_USER_ID INTEGER NOT NULL
);
