/*
 * Imports each predefined configuration embedded in the program's assembly and checks that every
 * setting it names reaches the matching tweak. The tweak list is first rebuilt from the default
 * settings resource so the import has targets.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using RenmeRen.Windows.Lockdown.Tweaks;
using Xunit;

namespace Lockdown.Tests
{
    public class PresetTests
    {
        [Theory]
        [InlineData("Default")]
        [InlineData("SpeedUp")]
        [InlineData("AllSettings")]
        public void PresetSetsTheValuesItNames(string preset)
        {
            // The tweaks whose setting keys are readable, made as Tweak.Initialize makes them.
            Tweak.AvailableTweaks.Clear();
            // Each tweak attribute is a type name in the tweaks namespace; an unknown name makes
            // GetType return null and CreateInstance throw.
            Tweak.AvailableTweaks.AddRange(XDocument.Parse(DefaultSettingsXml())
                .Root.Elements("Tweak").Select(t => (Tweak)Activator.CreateInstance(typeof(Tweak).Assembly.GetType("RenmeRen.Windows.Lockdown.Tweaks." + (string)t.Attribute("tweak")))));
            // About reads the presets from the program's assembly by these names.
            string name = "RenmeRen.Windows.Lockdown.Resources.Predefined_Configuration_" + preset + ".xml";
            XDocument expected = XDocument.Load(typeof(Tweak).Assembly.GetManifestResourceStream(name));

            // Loading the expected document consumed its stream, so the import gets a fresh one
            // from the same resource.
            Tweak.ImportTweakSettings(typeof(Tweak).Assembly.GetManifestResourceStream(name));

            foreach (XElement xmlTweak in expected.Root.Element("Tweaks").Elements("Tweak"))
            {
                // Single fails the test if the preset names a tweak missing from the list or
                // listed twice.
                Tweak tweak = Tweak.AvailableTweaks.Single(t => t.GetType().Name == (string)xmlTweak.Attribute("tweak"));
                foreach (XElement setting in xmlTweak.Descendants("Setting"))
                {
                    Assert.Equal((string)setting.Attribute("Value"), tweak.Settings.UserSettings[(string)setting.Attribute("Key")].Value);
                }
            }
            // This holds both ways: Default must leave every tweak default, and any other preset
            // must change at least one.
            Assert.Equal(preset == "Default", Tweak.AvailableTweaks.All(t => t.IsDefault));
        }

        private static string DefaultSettingsXml()
        {
            using (var reader = new System.IO.StreamReader(typeof(Tweak).Assembly.GetManifestResourceStream("RenmeRen.Windows.Lockdown.DefaultTweakSettings.xml")))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
