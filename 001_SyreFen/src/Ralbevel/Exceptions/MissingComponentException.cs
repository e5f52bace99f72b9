using System;

namespace Ralbevel.Exceptions
{
    /// <summary>
    /// A component of the program (file, module) is missing; ActionType tells what the user can do
    /// </summary>
    public class MissingComponentException : Exception
    {
        public MissingComponentException(string component, ActionType actionType = ActionType.Nothing)
            : base(component)
        {
            ComponentName = component;
            ActionType = actionType;
        }

        public string ComponentName { get; private set; }

        public ActionType ActionType { get; private set; }
    }
}
