// A command record through which objects ask the program for dialogs, views and processes, and the static services that pass it to the installed handler.
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public partial class csiActionCommand
    {
        public csiComponent component;
        public object sender;

        public csiActionCommand() { }

        public csiActionCommand(csiComponent component, object sender)
        {
            this.component = component;
            this.sender = sender;
        }
    }
}
