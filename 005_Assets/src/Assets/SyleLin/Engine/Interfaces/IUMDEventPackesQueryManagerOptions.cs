/*
 * Supplies the client IO abstraction and the IO path to the package query manager.
 */
using Assets.SyleLin.Interfaces;

namespace Assets.SyleLin.Engine.Interfaces
{
    public interface IUMDEventPackesQueryManagerOptions
    {
        IUMDClientIO ClientIO { get; }
        string IOPath { get; }
    }
}
