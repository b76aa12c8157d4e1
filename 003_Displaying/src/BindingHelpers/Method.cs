using System;
using System.Windows.Markup;

namespace Displaying.BindingHelpers
{
    /// <summary>
    /// Markup extension: "{Method Name}" in XAML yields a MethodCommand carrying that method name.
    /// Every ProvideValue call creates a new command, and methodCommand keeps the last one.
    /// </summary>
    public class Method : MarkupExtension
    {
        public Method(String name)
        {
            Command = name;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            methodCommand = new MethodCommand();
            methodCommand.MethodName = Command;
            return methodCommand;
        }

        public MethodCommand methodCommand { get; set; }

        //you actually use this in xaml to set a name of the command
        public String Command { get; set; }
    }
}
