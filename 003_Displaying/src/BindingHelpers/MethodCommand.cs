using System;
using System.Windows.Input;

namespace Displaying.BindingHelpers
{
    /// <summary>
    /// Command made by the Method markup extension: Execute calls the public parameterless method
    /// named MethodName on the command parameter, which a view binds to its DataContext.
    /// </summary>
    public class MethodCommand : ICommand
    {
        public string MethodName { get; set; }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            parameter.GetType().GetMethod(MethodName, Type.EmptyTypes).Invoke(parameter, null);
        }
    }
}
