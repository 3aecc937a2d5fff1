/*
 * Contract for plugins: one Execute call taking a CIO and an offline flag.
 */
namespace LANNOTRA
{
    public interface IPlugin
    {
        void Execute(CIO io, bool ifOffline);
    }
}
