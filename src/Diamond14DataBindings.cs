using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Micaps;
using Micaps.AddIn.MainView;
using Micaps.AddIn.MainView.Models;
using Micaps.Base;
using Micaps.Base.Gui;

namespace renvofen.micaps3
{
    /// <summary>
    /// Class that is capable of managing .Diamond Label files
    /// </summary>
    internal class Diamond14DataBindings : ILayerDisplayBinding
    {
        /// <summary>
        /// Determines whether this instance can open a specified .Diamond file
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <returns>
        /// 	<c>true</c> if this instance can open the specified filename; otherwise, <c>false</c>.
        /// </returns>
        public bool CanCreateForFile(string filename)
        {
            // Diamond 4 files are accepted as well and are loaded through C_Diamond14; any other
            // result, including the 9999 fallback, is rejected.
            int dataType = this.GetDataType(filename);
            if (dataType == 14)
            {
                return true;
            }
            else if (dataType == 4)
            {
                return true;
            }

            return false;
        }

        public ILayer CreateLayerForFile(OpenedFile file)
        {
            var obj = new C_Diamond14();

            obj.CreatedDateTime = DateTime.Now;

            MicapsInteractiveLayerWrapper result = new MicapsInteractiveLayerWrapper(obj); // Create the layer display

            result.ShowEditStatusOnlyIfMouseClicked = true; // Don't show the layer becomes editable when moving the mouse in, wait until the mouse is clicked on
            result.CanAniate = true; // Animation works for this layer.
            result.ToolBoxID = "Default";

            IRenderView activeView = WorkspaceSingleton.Workspace.ActiveViewContent as IRenderView; // Look to see if the active view is the main map view.
            // Map stays unset when the active view is not the main map view.
            if (activeView as IMicapsMainView != null)
            {
                obj.Map = (activeView as IMicapsMainView).Map; // Get the map so we can transform
            }

            obj.PostCreatedAction();

            result.Load(file, null);

            result.LayerName = obj.Description(); // Get the new layers name
            return result;
        }

        /// <summary>
        /// First line:
        /// [Number of circles] [diamond] [typeID]
        /// </summary>
        /// <param name="fileName">filepath</param>
        private int GetDataType(string fileName)
        {
            // Only the first line is read, so detection does not depend on the size of the file.
            StreamReader fileLoader = new StreamReader(File.OpenRead(fileName), Encoding.Default);
            string firstLine = fileLoader.ReadLine();
            fileLoader.Dispose();
            fileLoader.Close();
            // An empty file gives a null first line; the empty array then fails the length check
            // below instead of throwing.
            string[] strArray = firstLine == null ? new string[0] : GlobalRes.ToStringArrayLYA(firstLine, " ");

            int circleCount;
            // The length check has to come first so strArray[2] is never out of range. A zero or
            // non-numeric count disqualifies the header, e.g. "3 diamond 14" passes but "0 diamond
            // 14" does not.
            bool isDiamond = strArray != null && strArray.Length >= 3
                && int.TryParse(strArray[0], out circleCount) && circleCount != 0
                && strArray[1] == "diamond";

            if (isDiamond && (strArray[2] == "14"))
            {
                return 14;  //这个肯定是diamond 14格式文件
            }
            else if (isDiamond && (strArray[2] == "4"))
            {
                return 4;  //这个肯定是diamond 4格式文件
            }
            else 
            {
                //下面是判断是否是xml格式
                if (firstLine != null && fileName.ToLower().Contains(".xml") && firstLine.Contains("Micaps3File"))
                {
                    return 14;  //这个肯定是diamond 14格式文件
                }
            }

            return 9999; //根本不是diamond14格式文件
        }
    }
}
