/*
 * Identifies the user and session, and reports total playtime and seconds since launch.
 */
namespace RALVALOR.Core.Users
{
    public interface IUserService
    {
        string UserId { get; }

        string SessionId { get; }

        float TotalPlaytimeInSeconds { get; }

        float SecondsSinceLaunch { get; }
    }
}
