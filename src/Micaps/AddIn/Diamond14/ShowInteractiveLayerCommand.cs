/*
 * Provides a command that adds a new interactive layer to the active map view, plus property bags
 * that describe the styles of interactive lines, text, filled areas, arrows and point signs.
 * Execute first scans the active view's mutual layer list to update the shared static counter
 * C_Diamond14.layerID, then builds a C_Diamond14 layer named from that counter and sends it in an
 * "AddMicapsLayer" message. Most style choices are shown in the property grid as one string: the
 * allowed names joined with commas, then "::" and the current name. Each setter looks the chosen
 * name up in a ListData* name array and stores its array index as an enum value.
 */
using System;
using System.Drawing;

using System.Windows.Forms;
using System.ComponentModel;
using renvofen.maplayers.helper;
using renvofen.micaps3;

using Micaps.Core;
using Micaps.Base.Gui;
using Micaps.Base.Gui.ToolWindows.PropertyWindow;
using Micaps.AddIn.MainView;
using Micaps.Base;
using Micaps.Base.ControlDesign;
using Micaps.Base.Service;
using Micaps.Msg;
using Micaps.Message;

namespace Micaps.AddIn.Diamond14
{
    /// <summary>
    /// The call order inside Execute matters, because the naming step reads the counter that the
    /// scan has just set.
    /// </summary>
    internal class ShowInteractiveLayerCommand : AbstractCommand
	{		
		public override bool CanExecute(object arg)
		{
			return true;
		}
		
		public override void Execute(object arg) 
		{	
	    	ExistInternalLayer();
			newInteractiveLayer();
		}
		private void  newInteractiveLayer()
		{
			C_Diamond14 lay = new C_Diamond14(); 
			lay.CreatedDateTime = DateTime.Now;
			// The counter is static, so it grows across runs. First run with no matching layer: it
			// resets to 0 and the name is the bare prefix. Second run finds that layer, so the
			// counter becomes 1 and the name is prefix+"1". A third run makes it 2, and so on.
			int nn = C_Diamond14.layerID;
			if (nn == 0)
			{				
				lay.cb_filename = "交互符号";
			}
			else
			{			
				lay.cb_filename = "交互符号" + nn.ToString();
			}
			
			//通过MessageProcesser向图形数据列表发送信息，添加新图层
			ChartMessageData messagedata = new ChartMessageData();
			// The layer is not added here. It is wrapped with toolbox "Default" under the command
			// "AddMicapsLayer" and handed to MessageProcessor, and whatever handles that command
			// adds it.
			messagedata.Chart = lay;
			messagedata.ToolBoxID = "Default";
		
			MessageBody mbody = new MessageBody();
			mbody.Command = "AddMicapsLayer";
			mbody.UserData = messagedata;
		
			MessageProcessor.Instance.SendLocal(mbody);			
		}
		private bool ExistInternalLayer()
		{
			// If the active view is not an IMicapsMainView, including when there is none, the loop
			// is skipped and the counter falls through to the reset below.
			IRenderView rView = Micaps.Base.Gui.WorkspaceSingleton.Workspace.ActiveViewContent as IRenderView ;
			IMicapsMainView Mview=rView as IMicapsMainView;
			
			if(Mview!=null)
			foreach(Object obj in Mview.Map.GraphicsData.MutualList)
            {
                // The scan stops at the first layer whose name contains the prefix. The counter
                // rises by exactly one however many layers match.
                C_ChartBase lay=obj as C_ChartBase; 
                if(lay.cb_filename.Contains("交互符号"))
                {
                    C_Diamond14.layerID++;
                    return true;
                }               
            }
			// Reached when there is no main view or no matching name, so numbering restarts at the
			// bare prefix.
			C_Diamond14.layerID=0;
			return false;       	
		}
	}
}
 
namespace renvofen.micaps3
{
    public class LineProperty:C_ChartBase_Property
    {        
        protected E_LineType linetype;
        protected int linewidth = 3;
        protected Color linecolor = Color.Brown;
        private String strlinetypeselect; 
		public LineProperty()
		{
		}

		[Category("线条属性"),
		GlobalizedPropertyAttribute("pLineColor"),		
		Description("线色")]
		public Color pLineColor
		{
			get{ return linecolor;}
			set{linecolor= value;}
		}

		[Category("线条属性"),
		GlobalizedPropertyAttribute("pLineWidth"),		
	    Description("线宽")]
		public int pLineWidth
		{
			get{ return linewidth;}
			set{
				// Only widths from 1 to 60 are accepted. Anything else is dropped silently and the
				// old width stays.
				if(value <=0 || value>60) return;
				linewidth=value;
			}
		}
		/// <summary>
		/// This is read-only and hidden from the grid. It changes only through the strLineType
		/// setter.
		/// </summary>
		[Browsable(false)]
		public E_LineType pLineType
		{
			get{ return linetype;}			
		}

		[Category("线条属性"),	
		GlobalizedPropertyAttribute("strLineType"),
		TypeConverter(typeof(strLineTypeConverter)),
		Editor(typeof(LineEditor), typeof( System.Drawing.Design.UITypeEditor)),
		Description("线型")]
		[Browsable(true)]
		public String strLineType
		{
			// With names A and B the result is "A,B,#" followed by five full image paths, each
			// ending in a comma, then "::" and the current name. The image list has a fixed order
			// of solid, dash, dash-dot, dash-dot-dot and dot.
			get{ 
				String t="";
				foreach(String s in ListDataLineType.strLineTypeName)
				{
					t=t+s+",";
				}
				t=t+"#";
				String[] imagefile={"sSolid.bmp","sDash.bmp","sDashDot.bmp","sDashDotDot.bmp","sDot.bmp"};
				String FullPath=AppDomain.CurrentDomain.SetupInformation.ApplicationBase+"AddIns\\diamond14\\images\\";
				for(int i=0;i<imagefile.Length;i++) t=t+FullPath+imagefile[i]+",";
				return t+"::"+strlinetypeselect;
			}
			// The lookup is an exact, linear match. The matching index is cast straight to
			// E_LineType, so the name array must follow the enum order. An unknown name or a null
			// list leaves both fields unchanged.
			set{
				if(ListDataLineType.strLineTypeName==null) return;
				bool isnext = false;
				int n=0;
				for(n=0; n<ListDataLineType.strLineTypeName.Length; n++)
				{	
					if(value==ListDataLineType.strLineTypeName[n])
					{
						isnext = true;
						break;
					}
				}
				if(isnext==true)
				{
					strlinetypeselect = value;	
					linetype=(E_LineType)n;	
				}	
			}
		}

    }

	/// <summary>
	/// Draws a preview bitmap of the selected line type in the property grid cell.
	/// </summary>
	internal class LineEditor:System.Drawing.Design.UITypeEditor
	{		
		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		public override void PaintValue(System.Drawing.Design.PaintValueEventArgs e)
		{
			String strval=null;
			String[] imagefile={"sSolid.bmp","sDash.bmp","sDashDot.bmp","sDashDotDot.bmp","sDot.bmp"};
			String temp=(String)e.Value;
			// The value may be the whole list string from strLineType, so only the text after the
			// first "::" is used as the selected name.
			if(temp.Contains("::")) temp=temp.Substring(temp.IndexOf("::")+2);
			String FullPath=AppDomain.CurrentDomain.SetupInformation.ApplicationBase+"modual\\diamond14\\images\\";
			// Only the first five names are compared, one per bitmap in imagefile. The match is
			// drawn stretched to the cell bounds and then disposed.
			for(int i=0;i<5;i++)
			{
				if(temp==ListDataLineType.strLineTypeName[i])
				{
					strval=FullPath+imagefile[i];
					break;
				}
			}
			Bitmap img;
			img=new Bitmap(strval);
			e.Graphics.DrawImage(img,e.Bounds);
			img.Dispose();
		}
	}

    /// <summary>
    /// A simpler line style with colour and width only, red by default, using the same 1 to 60
    /// width rule as LineProperty.
    /// </summary>
    public class LinePropertySM : C_ChartBase_Property
    {
        protected int linewidth = 3;
        protected Color linecolor = Color.Red;
		public LinePropertySM()
		{
		}
		
		[Category("线条属性"),
		GlobalizedPropertyAttribute("pLineColor"),
		Description("线色")]
		public Color pLineColor
		{
			get{ return linecolor;}
			set{linecolor= value;}
		}

		[Category("线条属性"),
		GlobalizedPropertyAttribute("pLineWidth"),
		Description("线宽")]		
		public int pLineWidth
		{
			get{ return linewidth;}
			set{
				if(value <=0 || value>60) return;
				linewidth=value;
			}
		}		
    }

	/// <summary>
	/// Holds the settings for an interactive text item: text, colour, font, angle and two flags.
	/// </summary>
	public class TextProperty:C_ChartBase_Property
	{
		protected String text="";
		protected Color color=Color.Red;
		protected bool IsChangeText;
		protected int angle;
		protected Font font;
		protected String description;
		private bool byScr;

		public TextProperty()
		{	
			// The default font (30 point bold) and the description depend on GlobalRes.language.
			if(GlobalRes.language=="中文")
			{
				font=new Font("黑体",30,FontStyle.Bold);
				description="字符串生成和属性修改";
			}
			else
			{
				font=new Font("Arial",30,FontStyle.Bold);
				description="CreateCharacter_and_ModifyProperty";
			}           
		}
		
		[Category("TextProp"),
		GlobalizedPropertyAttribute("pText"),		 
		PropertyOrder(0),
		Description("字符属性")]				  
		public String pText
		{
			get{return text;}
			set{text=value;}
		}	
		
		[Category("TextProp"),
		GlobalizedPropertyAttribute("pTxtColor"),
		PropertyOrder(1),
		Description("字符属性")]		
		public Color pTxtColor 
		{
			get{return color;}
			set{color=value;}
		}
		
		[Category("TextProp"),
		GlobalizedPropertyAttribute("pTxtFont"),
		PropertyOrder(2),
		Description("字符属性")]		
		public Font pTxtFont
		{
			get{return font;}
			set{font=value;}
		}
		
		[Category("TextProp"),     
		GlobalizedPropertyAttribute("pTxtAngle"),
		PropertyOrder(3),
		Description("字符属性")]			
		public int pTxtAngle
		{
			get{return angle;}
			set{angle=value;}
		}
		
		[Category("TextProp"), 
        GlobalizedPropertyAttribute("pTxtLock"),
		PropertyOrder(4),
		Description("字符属性")]			
		public bool pTxtLock
		{
			// The grid shows this as pTxtLock, but it is stored in byScr.
			get{return byScr;}
			set{byScr = value;}
		}	

		[Category("TextProp"), 
		GlobalizedPropertyAttribute("pTxyModify"),
		PropertyOrder(5),
		Description("字符属性")]			
		public bool pTxyModify
		{
			get{return IsChangeText;}
			set{IsChangeText=value;}
		}
	}

	/// <summary>
	/// Holds the settings for a filled area. The defaults are a blue outline, a blue fore colour
	/// with alpha 150, and a white back colour with alpha 180.
	/// </summary>
	public class FillAreaProperty:C_ChartBase_Property
	{
		protected FillAreaStyle filltype = FillAreaStyle.weatherFillArea;		
		protected Color linecolor = Color.Blue;
		protected Color forecolor = Color.FromArgb(150,2,23,250);
		protected Color backcolor = Color.FromArgb(180,255,255,255);
		protected  System.Drawing.Drawing2D.HatchStyle hstyle = System.Drawing.Drawing2D.HatchStyle.WideUpwardDiagonal;
		protected float angle = 1.0F;		
		protected int transparence = 150;
		protected bool IsDrawFrame;		
		protected String strsept;
		protected QXFillType qxfillpattern;
		private String strfillareastyleselect,strqxfilltypeselect;

		public FillAreaProperty()
		{
		}		

		[Browsable(false)]
		public FillAreaStyle FillType
		{
			get{return filltype;}
		}
		
		[Category("填充区域设置"), 
		GlobalizedPropertyAttribute("strFillAreaStyle"),
		TypeConverter(typeof(strFillAreaStyleConverter)),
		PropertyOrder(0),
		Description("填充区域属性")]	
		[Browsable(true)]
		public String strFillAreaStyle
		{
			// Uses the same "names::selected" layout as strLineType, but with no image section.
			get{ 
				String str="";
				foreach(String s in ListDataFillAreaStyle.strFillAreaStyleName)
				{
					str=str+s+",";
				}
				return str+"::"+strfillareastyleselect;
			}
			set
			{
				// The index of the matched name becomes the FillAreaStyle value, so the name array
				// must follow the enum order.
				if(ListDataFillAreaStyle.strFillAreaStyleName==null) return;
				bool isnext = false;
				int n=0; 				
				for(n=0; n<ListDataFillAreaStyle.strFillAreaStyleName.Length; n++)
				{	
					if(value==ListDataFillAreaStyle.strFillAreaStyleName[n])
					{
						isnext = true;
						break;
					}
				}
				if(isnext==true)
				{
					strfillareastyleselect = value;
					filltype=(FillAreaStyle)n;
				}				
			}
		}
		[Browsable(false)]
		public QXFillType pFillpattern 
		{
			get{return qxfillpattern;}
		}
		
		[Category("填充区域设置"), 
		GlobalizedPropertyAttribute("strQXFillType"),
		TypeConverter(typeof(strQXFillTypeConverter)),
		PropertyOrder(1),
		Description("填充区域属性")]	
		[Browsable(true)]
		public String strQXFillType
		{
			get{ 
				String str="";
				foreach(String s in ListDataQXFillType.strQXFillTypeName)
				{
					str=str+s+",";
				}
				return str+"::"+strqxfilltypeselect;
			}
			set
			{
				// Same lookup as the other style lists. The matching index becomes the QXFillType
				// value.
				if(ListDataQXFillType.strQXFillTypeName==null) return;
				bool isnext = false;
				int n=0;
				for(n=0; n<ListDataQXFillType.strQXFillTypeName.Length; n++)
				{	
					if(value==ListDataQXFillType.strQXFillTypeName[n])
					{
						isnext = true;
						break;
					}
				}
				if(isnext==true)
				{
					strqxfilltypeselect = value;
					qxfillpattern=(QXFillType)n;
					// Choosing a fill pattern also goes through the strFillAreaStyle setter, using
					// the name at weatherFillArea's index. This switches filltype to
					// weatherFillArea whenever that name is found.
					strFillAreaStyle = ListDataFillAreaStyle.strFillAreaStyleName[(int)FillAreaStyle.weatherFillArea];
				}
			}
		}
		
		[Category("填充区域设置"), 
		GlobalizedPropertyAttribute("HatchPattern"),
		PropertyOrder(2),
		Description("填充区域属性")]			
		public  System.Drawing.Drawing2D.HatchStyle HatchPattern
		{
			get{return hstyle;}
			set{hstyle=value;}
		}	
		
		[Category("填充区域设置"), 
		GlobalizedPropertyAttribute("LineAreaColor"),
		PropertyOrder(3),
		Description("填充区域属性")]		
		public Color LineAreaColor
		{
			get{return linecolor;}
			set{linecolor=value;}
		}
		
		[Category("填充区域设置"), 
		GlobalizedPropertyAttribute("forecolorTransparence"),
		PropertyOrder(4),
		Description("填充区域属性")]			
		public int forecolorTransparence
		{
			get{return transparence;}
			set
			{
				// The value is clamped to 0..255, so 300 is stored as 255 and -5 as 0.
				transparence=value;
				if(value>255)
					transparence=255;
				if(value<0)
					transparence=0;
			}
		}
		
		[Category("填充区域设置"), 
		GlobalizedPropertyAttribute("Forecolor"),
		PropertyOrder(5),
		Description("填充区域属性")]	
		public Color Forecolor
		{
			get{return forecolor;}
			set{forecolor=value;}
		}

		[Category("填充区域设置"), 
		GlobalizedPropertyAttribute("Backcolor"),
		PropertyOrder(6),
		Description("填充区域属性")]	
		public Color Backcolor
		{
			get{return backcolor;}
			set{backcolor=value;}
		}

		[Category("填充区域设置"), 
		GlobalizedPropertyAttribute("ColorGradualAngle"),
		PropertyOrder(7),
		Description("填充区域属性")]	
		public float ColorGradualAngle
		{
			get{return angle;}
			set{angle=value;}
		}

		[Category("填充区域设置"), 
		GlobalizedPropertyAttribute("isDrawFrame"),
		PropertyOrder(8),
		Description("填充区域属性")]	
		public bool isDrawFrame
		{
			get{return IsDrawFrame;}
			set{IsDrawFrame=value;}
		}		

	}


	/// <summary>
	/// Holds the settings for an arrow: type, colour and width.
	/// </summary>
	public class ArrowheadProperty:C_ChartBase_Property
	{
		protected ArrowType type;
		protected Color color;		
		private String strarrowtypeselect;
		protected int arrowwidth = 2;
		public ArrowheadProperty()
		{
		}
		[Browsable(false)]
		public ArrowType pArrowType
		{
			get{return type;}			
		}
		
		[Category("箭头属性"),	
		GlobalizedPropertyAttribute("strArrowType"),		
		
		TypeConverter(typeof(strArrowTypeConverter)),
		Description("箭头属性")]	
		[Browsable(true)]
		public String strArrowType
		{
			get{
				String str="";
				foreach(String s in ListDataArrowType.strArrowTypeName)
				{
					str=str+s+",";
				}
				return str+"::"+strarrowtypeselect;
			}
			set{
				if(ListDataArrowType.strArrowTypeName==null) return;
				bool isnext = false;
				int n=0;
				for(n=0; n<ListDataArrowType.strArrowTypeName.Length; n++)
				{	
					if(value==ListDataArrowType.strArrowTypeName[n])
					{
						isnext = true;
						break;
					}
				}
				if(isnext==true)
				{
					strarrowtypeselect = value;
					// Indices 0 to 6 map directly to ArrowType. Later indices skip ahead by 8, so
					// index 7 becomes 15, and ArrowType values 7 to 14 cannot be reached from this
					// list.
					if(n<=6) type=(ArrowType)n;
					else type=(ArrowType)(n+8);
				}
			}
		}
		/// <summary>
		/// This is hidden from the grid but still keeps widths within 1 to 60 and ignores any other
		/// value.
		/// </summary>
		[Browsable(false)]
		public int pArrowWidth
		{
			get{ return arrowwidth;}
			set{
				if(value <=0 || value>60) return;
				arrowwidth=value;
			}
		}

		[Category("箭头属性"),
		GlobalizedPropertyAttribute("pArrowColor"),		
		Description("箭头属性")]
		public Color pArrowColor
		{
			get{ return color;}
			set{color=value;}
		}		
	}

	/// <summary>
	/// Holds the point sign chosen for a point symbol.
	/// </summary>
	public class PointSignProperty:C_ChartBase_Property
	{
		protected PointSign signform;		
		private String strpointsignselect; 

		public PointSignProperty()
		{			
		}
		[Browsable(false)]
		public PointSign SignForm
		{
			get{ return signform;}
		}

		[Category("符号属性"),
		TypeConverter(typeof(strPointSignConverter)),
		GlobalizedPropertyAttribute("strPointSign"),
		Description("符号属性")]	
		[Browsable(true)]
		public String strPointSign
		{
			get{ 
				String str="";
				foreach(String s in ListDataPointSign.strPointSignName)
				{
					str=str+s+",";
				}
				return str+"::"+strpointsignselect;
			}
			set
			{
				// The index of the matched name becomes the PointSign value. A null list or an
				// unknown name leaves the current sign unchanged.
				if(ListDataPointSign.strPointSignName==null) return;
				bool isnext = false;
				int n=0;
				for(n=0; n<ListDataPointSign.strPointSignName.Length; n++)
				{	
					if(value==ListDataPointSign.strPointSignName[n])
					{
						isnext = true;
						break;
					}
				}
				if(isnext==true)
				{
					strpointsignselect = value;	
					signform=(PointSign)n;
				}				
			}
		}
	}
}
