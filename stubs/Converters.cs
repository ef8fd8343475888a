// Stand-in for renvofen.maplayers.helper: the property-grid converters that turn the add-in's
// "name1,name2,...,::selected" strings into a drop-down list of names.
using System;
using System.ComponentModel;

namespace renvofen.maplayers.helper
{
    public class strListConverter : StringConverter
    {
        private string end;

        protected strListConverter(string end)
        {
            this.end = end;
        }

        // the names that the object's own property lists
        private string[] Names(ITypeDescriptorContext context)
        {
            string all = context == null || context.Instance == null ? "" : (string)TypeDescriptor.GetProperties(context.Instance)[context.PropertyDescriptor.Name].GetValue(context.Instance);
            int i = all.IndexOf(end);
            if (i >= 0) all = all.Substring(0, i);
            return all.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(Names(context));
        }
    }

    public class strLineTypeConverter : strListConverter
    {
        public strLineTypeConverter() : base("#") { }
    }

    public class strArrowTypeConverter : strListConverter
    {
        public strArrowTypeConverter() : base("::") { }
    }

    public class strPointSignConverter : strListConverter
    {
        public strPointSignConverter() : base("::") { }
    }

    public class strFillAreaStyleConverter : strListConverter
    {
        public strFillAreaStyleConverter() : base("::") { }
    }

    public class strQXFillTypeConverter : strListConverter
    {
        public strQXFillTypeConverter() : base("::") { }
    }
}
