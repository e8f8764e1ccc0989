/*
 * Performs activities of value type T and exposes the current one as a nullable T.
 */
namespace RALVALOR.Core.Models
{
    public interface IActivityPerformer<T> where T: struct
    {
        event ActivityPerformedHandler<T> OnActivity;
        void PerformActivity(T activity);
        T? CurrentActivity { get; }
    }
}
