namespace ppw.Properties
{
    internal class Resources
    {
        static readonly System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager("ppw.Properties.Resources", typeof(Resources).Assembly);

        internal static System.Drawing.Bitmap _115801_settings_icon
        {
            get { return (System.Drawing.Bitmap)resourceManager.GetObject("115801_settings_icon"); }
        }
    }
}
