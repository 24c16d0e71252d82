// Stand-in for MMHOOK's generated On.RoR2 hooks: a hook on BodyCatalog.Init runs around the game's own method.
namespace On.RoR2
{
    public static class BodyCatalog
    {
        public delegate void orig_Init();

        public delegate void hook_Init(orig_Init orig);

        public static event hook_Init Init;

        // The hook added last runs outermost; each gets the rest of the chain as its orig.
        internal static void Run(orig_Init original)
        {
            foreach (hook_Init hook in Init?.GetInvocationList() ?? new System.Delegate[0])
            {
                orig_Init inner = original;
                original = () => hook(inner);
            }
            original();
        }
    }
}
