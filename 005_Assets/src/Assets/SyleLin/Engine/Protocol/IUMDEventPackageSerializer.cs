/*
 * Writes an event package, passed as object, into a stream; the second method also updates the
 * package parameters.
 */
using System.IO;

namespace Assets.SyleLin.Engine.Protocol
{
    public interface IUMDEventPackageSerializer
    {
        void Pack(Stream stream, object eventPackage);

        void UpdateParametersAndGetDataToSend(Stream stream, object eventPackage);
    }
}
