// Stand-in for the platform's org service (VALRELIO.Org.Entities, VALRELIO.Org.Services), which
// can't be had. It answers from the T_ORG_MEMBER table of the same database, filled by whoever
// deploys it.
using System;
using System.Data;
using VALRELIO.Services.GSqlWraper;

namespace VALRELIO.Org.Entities
{
    public class QueryUser
    {
        public long UserId { get; set; }
    }

    public class User
    {
        public long UserId { get; set; }
    }
}

namespace VALRELIO.Org.Services
{
    using VALRELIO.Org.Entities;

    public interface IOrgObjectService
    {
        QueryUser[] GetUserListByDeptId(long deptId);

        User[] GetUserListByRoleId(long roleId);
    }

    /// <summary>
    /// The users of a department (F_ORG_TYPE 2) or a role (F_ORG_TYPE 3), as T_ORG_MEMBER lists them.
    /// </summary>
    internal class OrgObjectService : IOrgObjectService
    {
        private const string SELECT_MEMBERS =
            "SELECT F_USER_ID FROM T_ORG_MEMBER WHERE F_ORG_TYPE=:F_ORG_TYPE AND F_ORG_ID=:F_ORG_ID ORDER BY F_USER_ID";

        public QueryUser[] GetUserListByDeptId(long deptId)
        {
            return DB.ExecuteAndGetInstanceList<QueryUser>(SELECT_MEMBERS, (dr, user) => user.UserId = Convert.ToInt64(dr["F_USER_ID"]), p =>
            {
                p.AddWithValue("F_ORG_TYPE", DbType.Int32, 2);
                p.AddWithValue("F_ORG_ID", DbType.Int64, deptId);
            }).ToArray();
        }

        public User[] GetUserListByRoleId(long roleId)
        {
            return DB.ExecuteAndGetInstanceList<User>(SELECT_MEMBERS, (dr, user) => user.UserId = Convert.ToInt64(dr["F_USER_ID"]), p =>
            {
                p.AddWithValue("F_ORG_TYPE", DbType.Int32, 3);
                p.AddWithValue("F_ORG_ID", DbType.Int64, roleId);
            }).ToArray();
        }
    }
}
