namespace ApplicationSettings.Properties
{

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("ApplicationSettings.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap Variable
        {
            get
            {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Variable", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap ValidIcon
        {
            get
            {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ValidIcon", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap AlertIcon
        {
            get
            {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("AlertIcon", resourceCulture)));
            }
        }

        internal static string BuiltinBool_True
        {
            get
            {
                return ResourceManager.GetString("BuiltinBool_True", resourceCulture);
            }
        }

        internal static string BuiltinBool_False
        {
            get
            {
                return ResourceManager.GetString("BuiltinBool_False", resourceCulture);
            }
        }
    }
}
