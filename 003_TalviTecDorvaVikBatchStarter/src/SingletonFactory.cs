/*
 * Holds one DepoMgr created when the class is first used, so every caller of GetInstanceDepoMgr
 * shares that same instance.
 */
using TalviTec.DorvaVik.Author.ProjectManager;

namespace TalviTec.DorvaVik.BatchStarter
{
    public static class SingletonFactory
    {
        private static readonly IDepoMgr _depoMgr = new DepoMgr();
        
        public static IDepoMgr GetInstanceDepoMgr()
        {
            return _depoMgr;
        }
    }
}
