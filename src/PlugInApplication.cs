namespace DallaRel
{
    /// <summary>
    /// The plug-in's application. Its registered application name tags the XData of every label.
    /// </summary>
    public class PlugInApplication
    {
        public const string AppName = "DallaRel";
    }
}
