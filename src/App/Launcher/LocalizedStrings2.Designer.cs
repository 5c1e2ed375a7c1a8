namespace App.Launcher {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    public sealed partial class LocalizedStrings2 {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal LocalizedStrings2() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        public static global::System.Resources.ResourceManager GetResourceManager() {
            if ((resourceMan == null)) {
                resourceMan = new global::System.Resources.ResourceManager(StringLookup.GetString(-1748923276), typeof(LocalizedStrings2).Assembly);
            }
            return resourceMan;
        }

        public static global::System.Globalization.CultureInfo GetResourceCulture() {
            return resourceCulture;
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        public static void SetResourceCulture(global::System.Globalization.CultureInfo culture) {
            resourceCulture = culture;
        }

        public static string ResourceString001 {
            get {
                return GetResourceManager().GetString(StringLookup.GetString(-1748923327), resourceCulture);
            }
        }

        public static string GetResourceString002() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748922463), resourceCulture);
        }

        public static string GetResourceString003() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748922472), resourceCulture);
        }

        public static string GetResourceString004() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748922375), resourceCulture);
        }

        public static string GetResourceString005() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748922408), resourceCulture);
        }

        public static string GetResourceString006() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748922592), resourceCulture);
        }

        public static string GetResourceString007() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748922622), resourceCulture);
        }

        public static string GetResourceString008() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748922524), resourceCulture);
        }

        public static string GetResourceString009() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748922555), resourceCulture);
        }

        public static string GetResourceString010() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748922692), resourceCulture);
        }

        public static string GetResourceString011() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748922723), resourceCulture);
        }

        public static string GetResourceString012() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748922651), resourceCulture);
        }

        public static string GetResourceString013() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748922659), resourceCulture);
        }

        public static string GetResourceString014() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748922832), resourceCulture);
        }

        public static string GetResourceString015() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748922862), resourceCulture);
        }

        public static string GetResourceString016() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748922807), resourceCulture);
        }

        public static string GetResourceString017() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748926033), resourceCulture);
        }

        public static string GetResourceString018() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748926074), resourceCulture);
        }

        public static string GetResourceString019() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748925980), resourceCulture);
        }

        public static string GetResourceString020() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748925990), resourceCulture);
        }

        public static string GetResourceString021() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748926169), resourceCulture);
        }

        public static string GetResourceString022() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748926181), resourceCulture);
        }

        public static string GetResourceString023() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748926106), resourceCulture);
        }

        public static string GetResourceString024() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748926113), resourceCulture);
        }

        public static string GetResourceString025() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748926273), resourceCulture);
        }

        public static string GetResourceString026() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748926308), resourceCulture);
        }

        public static string GetResourceString027() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748926216), resourceCulture);
        }

        public static string GetResourceString028() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748926251), resourceCulture);
        }

        public static string GetResourceString029() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748926455), resourceCulture);
        }

        public static string GetResourceString030() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748926355), resourceCulture);
        }

        public static string GetResourceString031() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748926392), resourceCulture);
        }

        public static string GetResourceString032() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748925530), resourceCulture);
        }

        public static string GetResourceString033() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748925541), resourceCulture);
        }

        public static string GetResourceString034() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748925456), resourceCulture);
        }

        public static string GetResourceString035() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748925484), resourceCulture);
        }

        public static string GetResourceString036() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748925681), resourceCulture);
        }

        public static string GetResourceString037() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748925591), resourceCulture);
        }

        public static string GetResourceString038() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748925627), resourceCulture);
        }

        public static string GetResourceString039() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748925768), resourceCulture);
        }

        public static string GetResourceString040() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748925803), resourceCulture);
        }

        public static string GetResourceString041() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748925751), resourceCulture);
        }

        public static string GetResourceString042() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748925913), resourceCulture);
        }

        public static string GetResourceString043() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748925948), resourceCulture);
        }

        public static string GetResourceString044() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748925828), resourceCulture);
        }

        public static string GetResourceString045() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748925869), resourceCulture);
        }

        public static string GetResourceString046() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748925045), resourceCulture);
        }

        public static string GetResourceString047() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748924950), resourceCulture);
        }

        public static string GetResourceString048() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748924979), resourceCulture);
        }

        public static string GetResourceString049() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748925137), resourceCulture);
        }

        public static string GetResourceString050() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748925177), resourceCulture);
        }

        public static string GetResourceString051() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748925082), resourceCulture);
        }

        public static string GetResourceString052() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748925089), resourceCulture);
        }

        public static string GetResourceString053() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748925249), resourceCulture);
        }

        public static string GetResourceString054() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748925289), resourceCulture);
        }

        public static string GetResourceString055() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748925194), resourceCulture);
        }

        public static string GetResourceString056() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748925400), resourceCulture);
        }

        public static string GetResourceString057() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748925431), resourceCulture);
        }

        public static string GetResourceString058() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748925320), resourceCulture);
        }

        public static string GetResourceString059() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748925359), resourceCulture);
        }

        public static string GetResourceString060() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748924495), resourceCulture);
        }

        public static string GetResourceString061() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748924433), resourceCulture);
        }

        public static string GetResourceString062() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748924468), resourceCulture);
        }

        public static string GetResourceString063() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748924624), resourceCulture);
        }

        public static string GetResourceString064() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748924562), resourceCulture);
        }

        public static string GetResourceString065() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748924605), resourceCulture);
        }

        public static string GetResourceString066() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748924745), resourceCulture);
        }

        public static string GetResourceString067() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748924702), resourceCulture);
        }

        public static string GetResourceString068() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748924717), resourceCulture);
        }

        public static string GetResourceString069() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748924917), resourceCulture);
        }

        public static string GetResourceString070() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748924832), resourceCulture);
        }

        public static string GetResourceString071() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748924860), resourceCulture);
        }

        public static string GetResourceString072() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748919880), resourceCulture);
        }

        public static string GetResourceString073() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748919909), resourceCulture);
        }

        public static string GetResourceString074() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748919836), resourceCulture);
        }

        public static string GetResourceString075() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748919849), resourceCulture);
        }

        public static string GetResourceString076() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748920012), resourceCulture);
        }

        public static string GetResourceString077() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748920048), resourceCulture);
        }

        public static string GetResourceString078() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748919987), resourceCulture);
        }

        public static string GetResourceString079() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748920159), resourceCulture);
        }

        public static string GetResourceString080() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748920170), resourceCulture);
        }

        public static string GetResourceString081() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748920115), resourceCulture);
        }

        public static string GetResourceString082() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748920285), resourceCulture);
        }

        public static string GetResourceString083() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748920320), resourceCulture);
        }

        public static string GetResourceString084() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748920212), resourceCulture);
        }

        public static string GetResourceString085() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748920231), resourceCulture);
        }

        public static string GetResourceString086() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748919368), resourceCulture);
        }

        public static string GetResourceString087() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748919418), resourceCulture);
        }

        public static string GetResourceString088() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748919300), resourceCulture);
        }

        public static string GetResourceString089() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748919343), resourceCulture);
        }

        public static string GetResourceString090() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748919552), resourceCulture);
        }

        public static string GetResourceString091() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748919426), resourceCulture);
        }

        public static string GetResourceString092() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748919638), resourceCulture);
        }

        public static string GetResourceString093() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748919672), resourceCulture);
        }

        public static string GetResourceString094() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748919659), resourceCulture);
        }

        public static string ResourceString095 {
            get {
                return GetResourceManager().GetString(StringLookup.GetString(-1748919559), resourceCulture);
            }
        }

        public static string ResourceString096 {
            get {
                return GetResourceManager().GetString(StringLookup.GetString(-1748919611), resourceCulture);
            }
        }

        public static string ResourceString097 {
            get {
                return GetResourceManager().GetString(StringLookup.GetString(-1748919771), resourceCulture);
            }
        }

        public static string ResourceString098 {
            get {
                return GetResourceManager().GetString(StringLookup.GetString(-1748919795), resourceCulture);
            }
        }

        public static string ResourceString099 {
            get {
                return GetResourceManager().GetString(StringLookup.GetString(-1748919703), resourceCulture);
            }
        }

        public static string ResourceString100 {
            get {
                return GetResourceManager().GetString(StringLookup.GetString(-1748919736), resourceCulture);
            }
        }

        public static string GetResourceString101() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748918871), resourceCulture);
        }

        public static string GetResourceString102() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748918898), resourceCulture);
        }

        public static string GetResourceString103() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748918889), resourceCulture);
        }

        public static string GetResourceString104() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748918794), resourceCulture);
        }

        public static string ResourceString105 {
            get {
                return GetResourceManager().GetString(StringLookup.GetString(-1748918993), resourceCulture);
            }
        }

        public static string GetResourceString106() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748919029), resourceCulture);
        }

        public static string GetResourceString107() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748918935), resourceCulture);
        }

        public static string GetResourceString108() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748918975), resourceCulture);
        }

        public static string GetResourceString109() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748919133), resourceCulture);
        }

        public static string GetResourceString110() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748919165), resourceCulture);
        }

        public static string GetResourceString111() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748919148), resourceCulture);
        }

        public static string GetResourceString112() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748919078), resourceCulture);
        }

        public static string GetResourceString113() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748919246), resourceCulture);
        }

        public static string GetResourceString114() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748919279), resourceCulture);
        }

        public static string GetResourceString115() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748919219), resourceCulture);
        }

        public static string ResourceString116 {
            get {
                return GetResourceManager().GetString(StringLookup.GetString(-1748918355), resourceCulture);
            }
        }

        public static string ResourceString117 {
            get {
                return GetResourceManager().GetString(StringLookup.GetString(-1748918392), resourceCulture);
            }
        }

        public static string GetResourceString118() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748918294), resourceCulture);
        }

        public static string ResourceString119 {
            get {
                return GetResourceManager().GetString(StringLookup.GetString(-1748918328), resourceCulture);
            }
        }

        public static string GetResourceString120() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748918488), resourceCulture);
        }

        public static string GetResourceString121() {
            return GetResourceManager().GetString(StringLookup.GetString(-1748918475), resourceCulture);
        }
    }
}
