// Stand-in for the MICAPS 3 application framework (Micaps.* libraries): commands, workspace, layer
// bindings, property-window attributes and the local message bus, as far as the Diamond14 add-in uses them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using basic;
using renvofen.micaps3;

namespace Micaps.Core
{
    public abstract class AbstractCommand
    {
        public virtual bool CanExecute(object arg)
        {
            return true;
        }
        public abstract void Execute(object arg);
    }
}

namespace Micaps.Core.Graphics { internal static class NamespaceAnchor { } }
namespace Micaps.Base.ControlDesign { internal static class NamespaceAnchor { } }
namespace Micaps.Base.Service { internal static class NamespaceAnchor { } }
namespace TestFormat { internal static class NamespaceAnchor { } }
namespace renvofen.Contour { internal static class NamespaceAnchor { } }
namespace renvofen.Symbols { internal static class NamespaceAnchor { } }
namespace basic.malgo { internal static class NamespaceAnchor { } }
namespace basic.GlobalRes { internal static class NamespaceAnchor { } }
namespace basic.OPENGL.malgo.Interpolation { internal static class NamespaceAnchor { } }
namespace basic.OPENGL.malgo.renvofen.Contour { internal static class NamespaceAnchor { } }

namespace Micaps.Base
{
    public class OpenedFile
    {
        public string FileName;
        public OpenedFile(string fileName)
        {
            FileName = fileName;
        }
    }
}

namespace Micaps.Base.Gui
{
    public interface IRenderView
    {
    }

    public interface IWorkspace
    {
        object ActiveViewContent { get; }
    }

    public class WorkspaceSingleton : IWorkspace
    {
        public static IWorkspace Workspace = new WorkspaceSingleton();
        private object activeView;

        // the main map view is made when it is first asked for, on the thread that shows it
        public object ActiveViewContent
        {
            get
            {
                if (activeView == null) activeView = new Micaps.AddIn.MainView.MainMapView();
                return activeView;
            }
        }
    }
}

namespace Micaps.Base.Gui.ToolWindows.PropertyWindow
{
    [AttributeUsage(AttributeTargets.Property)]
    public class GlobalizedPropertyAttribute : Attribute
    {
        public string Name;
        public GlobalizedPropertyAttribute(string name)
        {
            Name = name;
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyOrderAttribute : Attribute
    {
        public int Order;
        public PropertyOrderAttribute(int order)
        {
            Order = order;
        }
    }

    // what the property window shows of an object: its properties in their PropertyOrder, and of a
    // "name1,name2,...::selected" list only the selected name
    public class GlobalizedObject : CustomTypeDescriptor
    {
        private object target;

        public GlobalizedObject(object target)
            : base(TypeDescriptor.GetProvider(target).GetTypeDescriptor(target))
        {
            this.target = target;
        }

        public override object GetPropertyOwner(PropertyDescriptor pd)
        {
            return target;
        }

        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            List<PropertyDescriptor> list = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(target, attributes))
                list.Add(new ShownProperty(pd));
            list.Sort(delegate(PropertyDescriptor a, PropertyDescriptor b)
            {
                PropertyOrderAttribute x = (PropertyOrderAttribute)a.Attributes[typeof(PropertyOrderAttribute)];
                PropertyOrderAttribute y = (PropertyOrderAttribute)b.Attributes[typeof(PropertyOrderAttribute)];
                int c = (x == null ? int.MaxValue : x.Order).CompareTo(y == null ? int.MaxValue : y.Order);
                return c != 0 ? c : string.Compare(a.Name, b.Name, StringComparison.Ordinal);
            });
            return new PropertyDescriptorCollection(list.ToArray());
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(null);
        }

        private class ShownProperty : PropertyDescriptor
        {
            private PropertyDescriptor inner;

            public ShownProperty(PropertyDescriptor inner)
                : base(inner)
            {
                this.inner = inner;
            }

            public override object GetValue(object component)
            {
                object value = inner.GetValue(component);
                string s = value as string;
                return s != null && s.Contains("::") ? s.Substring(s.IndexOf("::") + 2) : value;
            }

            public override void SetValue(object component, object value) { inner.SetValue(component, value); }
            public override bool CanResetValue(object component) { return inner.CanResetValue(component); }
            public override void ResetValue(object component) { inner.ResetValue(component); }
            public override bool ShouldSerializeValue(object component) { return inner.ShouldSerializeValue(component); }
            public override Type ComponentType { get { return inner.ComponentType; } }
            public override bool IsReadOnly { get { return inner.IsReadOnly; } }
            public override Type PropertyType { get { return inner.PropertyType; } }
        }
    }
}

namespace Micaps.AddIn.MainView
{
    using Micaps.AddIn.MainView.Models;
    using Micaps.Base;
    using Micaps.Base.Gui;

    public interface ILayerDisplayBinding
    {
        bool CanCreateForFile(string filename);
        ILayer CreateLayerForFile(OpenedFile file);
    }

    public interface IMicapsMainView
    {
        C_Map Map { get; }
    }

    public class MainMapView : IRenderView, IMicapsMainView
    {
        private C_Map map = new C_Map();
        public C_Map Map
        {
            get { return map; }
        }
    }

    public class MicapsInteractiveLayerWrapper : Layer
    {
        public bool ShowEditStatusOnlyIfMouseClicked;
        public bool CanAniate;
        public string ToolBoxID;

        public MicapsInteractiveLayerWrapper(C_ChartBase chart)
        {
            Chart = chart;
        }

        public void Load(OpenedFile file, Stream stream)
        {
            Chart.ReadFile(file.FileName);
        }
    }
}

namespace Micaps.AddIn.MainView.Models
{
    public interface ILayer
    {
        C_ChartBase Chart { get; }
    }

    public class Layer : ILayer
    {
        public string LayerName;
        public C_ChartBase Chart { get; protected set; }
    }
}

namespace Micaps.Msg
{
    using Micaps.Base.Gui;
    using Micaps.Message;
    using Micaps.AddIn.MainView;

    public class MessageBody
    {
        public string Command;
        public object UserData;
    }

    public class MessageProcessor
    {
        public static MessageProcessor Instance = new MessageProcessor();

        public void SendLocal(MessageBody body)
        {
            if (body.Command != "AddMicapsLayer") return;
            C_ChartBase chart = ((ChartMessageData)body.UserData).Chart;
            C_Map map = ((IMicapsMainView)WorkspaceSingleton.Workspace.ActiveViewContent).Map;
            chart.Map = map;
            chart.PostCreatedAction();
            map.GraphicsData.AddLayer(chart);
            map.ViewWidget.RefreshPainter();
        }
    }
}

namespace Micaps.Message
{
    public class ChartMessageData
    {
        public C_ChartBase Chart;
        public string ToolBoxID;
    }

    public static class Commands
    {
        // the map view shows its context menu only while this is on (the pan tool)
        public static bool ContextMenuEnabled = true;

        public static void SendEnableContextMenuMessage()
        {
            ContextMenuEnabled = true;
        }

        public static void SendDisableContextMenuMessage()
        {
            ContextMenuEnabled = false;
        }
    }
}
