// Stand-in for the MICAPS 3 add-in loader: finds the Diamond14 add-in's binding and commands by the
// names its .addin file gives them.
using System;
using System.Reflection;
using Micaps.AddIn.MainView;
using Micaps.Core;

namespace Micaps.Core
{
    public static class AddInTree
    {
        private static Type AddInType(string name)
        {
            return Assembly.Load("Diamond14").GetType(name, true);
        }

        public static object CreateObject(string name)
        {
            return Activator.CreateInstance(AddInType(name), true);
        }

        public static ILayerDisplayBinding Diamond14Binding()
        {
            return (ILayerDisplayBinding)CreateObject("renvofen.micaps3.Diamond14DataBindings");
        }

        public static AbstractCommand ShowInteractiveLayerCommand()
        {
            return (AbstractCommand)CreateObject("Micaps.AddIn.Diamond14.ShowInteractiveLayerCommand");
        }

        // the add-in's tool buttons are made when its layer class is first touched
        public static void InitializeTools()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(AddInType("renvofen.micaps3.C_Diamond14").TypeHandle);
        }
    }
}
