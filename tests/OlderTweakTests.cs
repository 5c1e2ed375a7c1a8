/*
 * Checks tweaks that keep a CurrentValue loaded from the registry and a ConvertedValue edited by
 * the user, with IsModified and IsDefault derived from the two. One test drives the Windows Update
 * tweak through the service registry key and back, and another loads tweaks for a user whose hive
 * is absent.
 */
using branolix.RenmeRen.Lockdown;
using branolix.RenmeRen.Lockdown.Tweaks;
using Microsoft.Win32;
using Xunit;

namespace Lockdown.Tests
{
    public class OlderTweakTests
    {
        [Fact]
        public void BoolTweaksAreUnmodifiedAtTheLoadedValueAndDefaultWhenOff()
        {
            Tweak[] tweaks = { new TweakBootToDesktop(), new TweakDisableAutoRun(), new TweakSetDesktopBackground(), new TweakDisableWPFHardwareAcceleration(), new TweakDisableScreensaver(), new TweakDisableWindowsUpdate() };
            foreach (Tweak tweak in tweaks)
            {
                // Each tweak must hold a bool in CurrentValue from construction, or the cast
                // throws; echoing it back must not count as a change.
                tweak.ConvertedValue = (bool)tweak.CurrentValue;
                Assert.False(tweak.IsModified, tweak.GetType().Name);
                // False is the default for every tweak in the array.
                tweak.ConvertedValue = false;
                Assert.True(tweak.IsDefault, tweak.GetType().Name);
            }

            // The base class compares the texts.
            var text = new Tweak { CurrentValue = "kiosk" };
            text.ConvertedValue = "kiosk";
            Assert.False(text.IsModified);
        }

        [Fact]
        public void WindowsUpdateIsDisabledAndRestoredThroughTheServiceStart()
        {
            const string service = @"SYSTEM\CurrentControlSet\Services\wuauserv";
            var tweak = new TweakDisableWindowsUpdate();
            tweak.ConvertedValue = true;
            tweak.ValidateValue(null);
            // 4 is the disabled service start type, and reloading checks that CurrentValue is read
            // back from it.
            Assert.Equal(4, Registry.LocalMachine.OpenSubKey(service).GetValue("Start"));
            tweak.LoadValue(null);
            Assert.True((bool)tweak.CurrentValue);

            tweak.ApplyValue(null);
            // 2 is the automatic start type, which loads back as false.
            Assert.Equal(2, Registry.LocalMachine.OpenSubKey(service).GetValue("Start"));
            tweak.LoadValue(null);
            Assert.False((bool)tweak.CurrentValue);
        }

        [Fact]
        public void LoadingAUserWhoseHiveIsNotLoadedFallsBackToTheDefault()
        {
            Tweak[] tweaks = { new TweakDisableWPFHardwareAcceleration(), new TweakBootToDesktop(), new TweakSetDesktopBackground(), new TweakDisableAutoRun() };
            foreach (Tweak tweak in tweaks)
            {
                // No key exists under HKEY_USERS for this SID, so each tweak must fall back to its
                // default.
                tweak.LoadValue("S-1-5-21-1000-2000-3000-9999");
                Assert.True(tweak.IsDefault, tweak.GetType().Name);
            }
        }
    }
}
