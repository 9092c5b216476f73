/*
 * Enumerates two login kinds, AutodeskId and CustomerUserId, valued 0 and 1.
 */
namespace ChangeFilters
{
    public enum LoginType
    {
        AutodeskId,

        CustomerUserId
    };
}
