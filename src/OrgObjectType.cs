/*
 * Numbers organization object kinds: User is 1, Dept is 2 and Role is 3.
 */
namespace VALRELIO.Services.FileExchange
{
    public enum OrgObjectType
    {
        User = 1,
        Dept = 2,
        Role = 3
    }
}
