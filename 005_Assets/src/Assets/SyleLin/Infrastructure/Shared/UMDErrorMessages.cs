/*
 * The error text used when InitInstance has not been called first.
 */
namespace Assets.SyleLin.Infrastructure.Shared
{
    public static class UMDErrorMessages
    {
        public const string ErrorInitInstanceNotCalled = "At first it requires to init  by InitInstance static method.";
    }
}
