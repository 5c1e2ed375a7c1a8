/*
 * Scope values that tweak classes pass to their Scope attribute.
 */
namespace RenmeRen.Windows.Lockdown.Tweaks
{
    public enum TweakScope
    {
        Unknown,
        LocalMachine,
        User
    }
}
