/*
 * Holds a nullable session id that can be set and read.
 */
namespace Assets.SyleLin.Infrastructure
{
    public interface IUMDSessionIdControlOptions
    {
        uint? SessionId { set; get; }
    }
}
