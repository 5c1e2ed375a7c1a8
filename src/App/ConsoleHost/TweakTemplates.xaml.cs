/*
 * Picks a WPF data template for each tweak by its TweakType and declares three user controls whose
 * code only loads their XAML. The template properties must be set, usually in XAML, before the
 * selector runs; an unset property makes SelectTemplate return null.
 */
using branolix.RenmeRen;
using branolix.RenmeRen.Lockdown;
using System;
using System.Windows;
using System.Windows.Controls;

namespace App.ConsoleHost
{
    public class TweakTemplateSelector : DataTemplateSelector
    {
        public DataTemplate StringTemplate { get; set; }
        public DataTemplate BoolTemplate { get; set; }
        public DataTemplate DefaultTemplate { get; set; }
        public DataTemplate EmptyTemplate { get; set; }
        public DataTemplate EnumTemplate { get; set; }
        public DataTemplate IntTemplate { get; set; }
        public DataTemplate DoubleTemplate { get; set; }
        public DataTemplate StringListTemplate { get; set; }

        /// <summary>
        /// Any item that is not a Tweak, null included, gets EmptyTemplate; a Tweak whose type has
        /// no case below gets DefaultTemplate.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            TweakType type;
            if (item is Tweak)
            {
                Tweak tweak = item as Tweak;
                type = tweak.Type;
                switch (type)
                {
                    case TweakType.String: return StringTemplate;
                    case TweakType.Bool: return BoolTemplate;
                    case TweakType.Int: return IntTemplate;
                    case TweakType.Double: return DoubleTemplate;
                    case TweakType.StringList: return StringListTemplate;
                    // Custom tweaks supply their own template by calling CreateTemplate each time
                    // a template is selected.
                    case TweakType.Custom: return tweak.CreateTemplate();
                        default: return DefaultTemplate;
                }
            }
            return EmptyTemplate;
        }
    }



    /// <summary>
    /// Interaction logic for TweakListView.xaml
    /// </summary>
    public partial class TweakListView : UserControl
    {
        public TweakListView()
        {
            // InitializeComponent builds the elements declared in the XAML, so named elements
            // exist only after this call.
            InitializeComponent();
        }
    }

    /// <summary>
    /// Interaction logic for TweakDetailView.xaml
    /// </summary>
    public partial class TweakDetailView : UserControl
    {
        public TweakDetailView()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Interaction logic for TweakInfoView.xaml
    /// </summary>
    public partial class TweakInfoView : UserControl
    {
        public TweakInfoView()
        {
            InitializeComponent();
        }
    }
}
