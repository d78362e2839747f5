/*
 * Extension treating a type as matching itself, which IsSubclassOf alone does not.
 */
namespace DG.Tweening
{
    public static class DOTweenAnimationExtensions
    {
        public static bool IsSameOrSubclassOf(this System.Type t, System.Type tBase)
        {
            return t.IsSubclassOf(tBase) || t == tBase;
        }
    }
}
