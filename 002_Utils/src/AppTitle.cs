/*
 * Builds a title string from the entry assembly's name, a version and its description, joined by
 * single spaces.
 */
using System.Reflection;
using System.Deployment.Application;

namespace Utils
{
    public class AppTitle
    {
        /// <summary>
        /// Gets the application title using the application name version and description.
        /// </summary>
        public static string GetTitle()
        {
            // Uses the ClickOnce deployment version when the app is network-deployed, otherwise
            // the assembly version.
            string title = System.Reflection.Assembly.GetEntryAssembly().GetName().Name + " " + 
                (ApplicationDeployment.IsNetworkDeployed ? ApplicationDeployment.CurrentDeployment.CurrentVersion.ToString() : System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString()) + " " +
                getAppDescription();

            return title;
        }

        private static string getAppDescription()
        {
            object[] customAttributes = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
            // Without an AssemblyDescription attribute this returns an empty string, so the title
            // then ends in a space.
            if (customAttributes.Length > 0)
                return ((AssemblyDescriptionAttribute)customAttributes[0]).Description;
            else
                return "";
        }
    }
}
