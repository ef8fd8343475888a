/*
 * Draws, hit-tests and saves one interactive map symbol: weather marks, cloud-amount marks, wind
 * marks, point signs and text labels. Draw picks a painter from the string GlobalMicapsID. Each
 * painter converts the stored position with map.MemTY, adds the drag offset deltaX/deltaY, and for
 * most marks paints a black shadow in a shifted matrix before the coloured mark. It then stores
 * the symbol's hit box in rectf. Selected tests the pointer against that rectf, so a symbol must
 * be drawn before it can be hit, and it shares the GlobalRes.bSelConOk flag with other symbols.
 * SaveMicaps14 and SaveXmlMicaps14 map the same IDs to numeric codes.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using basic;
using basic.OPENGL;
using basic.OPENGL.Entities;
using System.Drawing.Drawing2D;
using OPENGL = basic.OPENGL;

namespace renvofen.micaps3
{
    /// <summary>
    /// 交互式地面填图符号库、交互地面填图设置构件类。
    /// 
    /// </summary>
    public class C_SurfacePlotSymbol : C_InteractiveSymbol_Base
    {
        //MICAPS4地面填图ID号
        public const byte Blank_Change_Char = 1;						//留白转译
        /// <summary>
        /// Numeric codes that SaveMicaps14 and SaveXmlMicaps14 write for each GlobalMicapsID.
        /// DrawWeather also reuses several of these constants purely as drawing ids for its private
        /// overload, so changing one value can alter both what is saved and what is drawn for
        /// another ID.
        /// </summary>
        public const int ID_MICAPS_FUCHEN = 201;				//浮尘-201
        public const int ID_MICAPS_QINGSHABAO = 46;					//强沙尘暴-46
        public const int ID_MICAPS_DABAOYU = 221;					//大暴雨-221
        public const int ID_MICAPS_TEDABAOYU = 231;					//特大暴雨-231
        public const int ID_MICAPS_QINGTIAN = 50;						//晴天-50
        public const int ID_MICAPS_DUOYUN = 51;						//多云-51
        public const int ID_MICAPS_YINGTIAN = 52;						//阴天-52
        public const int ID_MICAPS_XIAOYU = 26;						//小雨 -26
        public const int ID_MICAPS_ZHONGYU = 47;						//中雨-47
        public const int ID_MICAPS_DAYU = 55;							//大雨-55
        public const int ID_MICAPS_BAOYU = 64;						//暴雨-64
        public const int ID_MICAPS_ZHENGYU = 25;						//阵雨-25
        public const int ID_MICAPS_YUJIAXUE = 24;						//雨加雪-24
        public const int ID_MICAPS_XIAOXUE = 23;						//小雪-23
        public const int ID_MICAPS_ZHONGXUE = 22;						//中雪-22
        public const int ID_MICAPS_DAXUE = 21;						//大雪-21
        public const int ID_MICAPS_BAOXUE = 66;						//暴雪-66
        public const int ID_MICAPS_ZHENGXUE = 65;						//阵雪; 
        public const int ID_MICAPS_LEIBAO = 32;						//雷暴-32
        public const int ID_MICAPS_BINBAO = 31;						//冰雹-31
        public const int ID_MICAPS_QINGDONGYU = 27;					//轻冻雨-27
        public const int ID_MICAPS_DONGYU = 28;						//	冻雨
        public const int ID_MICAPS_YANGSHA = 45;						//扬沙-45
        public const int ID_MICAPS_SHABAO = 211;						//沙暴-211
        public const int ID_MICAPS_QINGWU = 29;						//轻雾-29
        public const int ID_MICAPS_WU = 30;							//雾-
        public const int ID_MICAPS_YAN = 69;							//烟
        public const int ID_MICAPS_MAI = 70;							//霾
        public const int ID_MICAPS_XUANZHUANFEN = 42;					//旋转风
        public const int ID_MICAPS_TAIFEN = 37;						//台风
        /// <summary>
        /// Wind codes. SaveMicaps14 pairs WIND_03 through WIND_NUM with types 2 to 10, which sends
        /// them down the wind output path with a direction field. The values 101 to 104 (WIND_10 to
        /// WIND_NUM) are also the ids DrawWeather hands to the private overload to reach the stroke
        /// tables MW101 to MW104.
        /// </summary>
        public const int ID_MICAPS_WIND_00 = 43;						//静风
        public const int ID_MICAPS_WIND_03 = 39;						//风向风速3风向风速为01 02段
        public const int ID_MICAPS_WIND_04 = 40;
        public const int ID_MICAPS_WIND_05 = 36;
        public const int ID_MICAPS_WIND_06 = 33;
        public const int ID_MICAPS_WIND_07 = 41;
        public const int ID_MICAPS_WIND_08 = 34;
        public const int ID_MICAPS_WIND_09 = 35;
        public const int ID_MICAPS_WIND_10 = 101;
        public const int ID_MICAPS_WIND_11 = 102;
        public const int ID_MICAPS_WIND_12 = 103;
        public const int ID_MICAPS_WIND_NUM = 104;
        /// <summary>
        /// ZhuShi text is saved as 48. The long save form writes id + 1 for screen-anchored text,
        /// which equals ID_MICAPS_STRINGLock.
        /// </summary>
        public const int ID_MICAPS_STRING = 48;						//文字字符
        public const int ID_MICAPS_STRINGLock = 49;					//锁定文字字符
        /// <summary>
        /// SaveMicaps14 writes these four codes for ForwardSideA to ForwardSideD, followed by the
        /// text position and two zero fields. DrawWeather also reuses 60 to 63 as drawing ids for
        /// rain marks and unknown point-sign kinds.
        /// </summary>
        public const int ID_MICAPS_G = 60;							//锋符号-60-暖峰 
        public const int ID_MICAPS_D = 61;							//-锋符号61-冷峰   张拉网、机器自动处理文件
        public const int ID_MICAPS_N = 62;							//-锋符号62-静止锋  张拉网、机器自动处理文件
        public const int ID_MICAPS_L = 63;							//-锋符号63-局部冷锋  张拉网、机器自动处理文件
        public const int ID_MICAPS_SHUANGDONG = 44;					//霜冻-44

        public const int ID_MICAPS_SHUANGDONG2 = 68;
        /// <summary>
        /// SaveMicaps14 writes 150 for a PointSign whose kind is 0 or outside 1 to 6, and 150 +
        /// kind for kinds 1 to 6.
        /// </summary>
        public const int ID_MICAPS_POINTSIGN = 150;
        public const int ID_MICAPS_POINTSIGN1 = 151;
        public const int ID_MICAPS_POINTSIGN2 = 152;
        public const int ID_MICAPS_POINTSIGN3 = 153;
        public const int ID_MICAPS_POINTSIGN4 = 154;
        public const int ID_MICAPS_POINTSIGN5 = 155;
        public const int ID_MICAPS_POINTSIGN6 = 156;
        /// <summary>
        /// Bit values matching how SaveMicaps14 builds its style field ks: it adds 1, 2, 4 and 8
        /// for bold, italic, underline and strikeout. For example, a bold underlined font gives 5.
        /// </summary>
        public const int fontRegular = 0;		//ROMAN控制字符
        public const int fontBold = 1;			//BILID控制字符
        public const int fontItalic = 2;		//ITALIC控制字符
        public const int fontUnderline = 4;	//UNLINE控制字符	
        public const int fontStrikeout = 8;	//STRIKETO控制字符

        /// <summary>
        /// Cloud-amount stroke tables indexed by the id given to DrawCloudAmount. DrawWeather
        /// passes 0, 4 and 8 for QingTian, DuoYun and YingTian, and PointSign kind 1 passes 0.
        /// DrawSymbolDM22 reads each table.
        /// </summary>
        object[] CloudAmount = { MN0, MN1, MN2, MN3, MN4, MN5, MN6, MN7, MN8, MN9, MN10 };

        /// <summary>
        /// Weather stroke tables where index i holds MW(i + 2), so Weather[id - 2] is MW{id}. The
        /// private DrawWeather overload reads this array only for ids 101 to 106, that is indices
        /// 99 to 104, the last entry.
        /// </summary>
        object[] Weather = { MW2, MW3, MW4, MW5, MW6, MW7, MW8, MW9, MW10, MW11, MW12, MW13, MW14, MW15, MW16, MW17, MW18, MW19, MW20, MW21, MW22, MW23, MW24, MW25, MW26, MW27, MW28, MW29, MW30, 
						   MW31,MW32, MW33, MW34, MW35, MW36, MW37, MW38, MW39, MW40, MW41, MW42, MW43, MW44, MW45, MW46, MW47, MW48, MW49, MW50, MW51, 
						   MW52, MW53, MW54, MW55, MW56, MW57, MW58, MW59, MW60, MW61, MW62, MW63, MW64, MW65, MW66, MW67, MW68, MW69, MW70, MW71, MW72, 
						   MW73, MW74, MW75, MW76, MW77, MW78, MW79, MW80, MW81, MW82, MW83, MW84, MW85, MW86, MW87, MW88, MW89, MW90, MW91, MW92, MW93, 
						   MW94, MW95, MW96, MW97, MW98, MW99, MW100, MW101, MW102, MW103, MW104, MW105, MW106 };

        /// <summary>
        /// Unit multiplier shared by DrawSymbolDM, DrawCloudAmount, DrawWeatherWithShadow and
        /// several hit-box sizes. The constructor sets it to 0.4. The PointSign branch and id 102
        /// change it temporarily and must restore it, because the next mark drawn reads the same
        /// field.
        /// </summary>
        float scale;
        /// <summary>
        /// Values handed to ShowWind as its first argument, indexed by the 0 to 10 code that
        /// DrawWindOnMap derives from the wind ID. Index 0 is used for any ID the switch does not
        /// list.
        /// </summary>
        float[] WindData = { 0, 4, 7, 9, 12, 16, 19, 23, 26, 31, 35 };

        #region 风速风向绘制处理二Attachment
        /// <summary>
        /// Draws a wind mark for data, which must be a PointF[] with at least two entries. p[0] is
        /// the position, p[1].X an angle in degrees, and p[1].Y the value shown for
        /// FengXiangFengSuNum. The mark is turned relative to the local direction of increasing
        /// p[0].Y on the drawing plane and drawn twice, shadow then colour. rectf then becomes a
        /// square beside the point.
        /// </summary>
        private void DrawWindOnMap(GLGraphics pDC, Pen pen, bool OnMem)
        {
            float width = 2f;
            float angle = 0f;
            float px, py, rx, ry;
            PointF[] p = this.data as PointF[];

            px = p[0].X;
            py = p[0].Y;
            ry = p[1].Y;
            rx = p[1].X;
            // A negative py sets onmap to false, and that flag is passed unchanged to both
            // ShowWind calls.
            bool onmap = true;
            if (py < 0)
            {
                onmap = false;
            }
            int code = 0;
            #region
            // Maps the wind ID to a WindData index: FengXiangFengSu3 gives 1, rising to 10 for
            // FengXiangFengSu12. Every other ID, including FengXiangFengSuNum, gives 0.
            switch (this.GlobalMicapsID)
            {
                case MicapsCommonStrs.Symbol.FengXiangFengSu3: code = 1;
                    break;
                case MicapsCommonStrs.Symbol.FengXiangFengSu4: code = 2;
                    break;
                case MicapsCommonStrs.Symbol.FengXiangFengSu5: code = 3;
                    break;
                case MicapsCommonStrs.Symbol.FengXiangFengSu6: code = 4;
                    break;
                case MicapsCommonStrs.Symbol.FengXiangFengSu7: code = 5;
                    break;
                case MicapsCommonStrs.Symbol.FengXiangFengSu8: code = 6;
                    break;
                case MicapsCommonStrs.Symbol.FengXiangFengSu9: code = 7;
                    break;
                case MicapsCommonStrs.Symbol.FengXiangFengSu10: code = 8;
                    break;
                case MicapsCommonStrs.Symbol.FengXiangFengSu11: code = 9;
                    break;
                case MicapsCommonStrs.Symbol.FengXiangFengSu12: code = 10;
                    break;
                default:
                    code = 0;
                    break;
            }
            // An ID equal to this literal string is forced to index 9, the same as
            // FengXiangFengSu11. The test runs after the switch, so it overrides whatever the
            // switch chose.
            if (string.Compare(this.GlobalMicapsID, "RENVOFEN_MICAPS3_INTERACTIVE_11Feng") == 0)
            {
                code = 9;
            }
            #endregion code
            float realX, realY;
            // MemTY is called for the point and for a point one unit lower in p[0].Y. The
            // difference between the two results gives the direction of that axis on the drawing
            // plane, so the mark's angle follows how MemTY maps the axis rather than assuming it
            // is vertical.
            map.MemTY(px, py, out realX, out realY);
            float realX1, realY1;
            map.MemTY(px, py - 1, out realX1, out realY1);
            // The same drag offset is added to both converted points. It cancels out of the
            // direction vector and only moves where the mark is drawn.
            realX = realX + this.deltaX;
            realY = realY + this.deltaY;
            realX1 = realX1 + this.deltaX;
            realY1 = realY1 + this.deltaY;
            // Adding 180 reverses the stored direction. The base angle is atan2 of the axis vector
            // plus a quarter turn (1.570795 rad, about 90 degrees), converted to degrees, and the
            // final angle is the base minus the reversed direction. Example: atan2 returning π/2
            // gives a base of 180; with p[1].X = 90 the angle is -(270 - 180) = -90.
            rx = rx + 180;
            angle = (float)(((Math.Atan2(realY - realY1, realX - realX1) + 1.570795) * 180 / Math.PI));
            angle = -(float)(rx - angle);
            float radian;
            // radian is the drawing angle turned a further quarter turn, in radians. It is used
            // only to place the hit box.
            radian = (angle + 90) * (float)Math.PI / 180;
            // data is the value shown by ShowWind: WindData[code] for the fixed-level IDs,
            // replaced by p[1].Y when the ID is FengXiangFengSuNum.
            float data = this.WindData[code];
            if (this.GlobalMicapsID == MicapsCommonStrs.Symbol.FengXiangFengSuNum)
            {
                data = ry;
            }
            // Shadow pass. The matrix is pushed and shifted by an offset that shrinks as
            // map.ScalefX grows: 2.8/(2·ScalefX) across and -2.7/(2·ScalefX) down, e.g. 0.7 and
            // -0.675 at ScalefX 2. The mark is drawn in black, then the matrix is popped so the
            // coloured pass lands unshifted on top. Without the PopMatrix, every later drawing
            // would stay shifted.
            OPENGL.gl.PushMatrix();
            OPENGL.gl.Translatef(2.8f / (2 * map.ScalefX), -2.7f / (2 * map.ScalefX), 0);
            pDC.ShowWind(data, realX, realY, 1.1f, 1.1f, Color.Black, angle, onmap, 2);
            OPENGL.gl.PopMatrix();
            pDC.ShowWind(data, realX, realY, 1.1f, 1.1f, pen.Color, angle, onmap, 2);

            // yy is 14/ScalefX drawing units (7 × width 2). The hit box is a square of side 2·yy
            // whose centre lies yy along radian from the point. Example: ScalefX 1 gives yy 14 and
            // a 28 by 28 box centred 14 units away.
            float yy = 7 * width / map.ScalefX;
            PointF v;
            v = new PointF();
            v.X = (float)(realX + yy * Math.Cos(radian));
            v.Y = (float)(realY + yy * Math.Sin(radian));
            this.rectf = new RectangleF(v.X - yy, v.Y - yy, 2 * yy, 2 * yy);
        }
        #endregion

        /// <summary>
        /// 绘制天气现象、云量
        /// </summary>
        /// <param name="pDC"></param>
        /// <param name="pen"></param>
        public void DrawWeather(GLGraphics pDC, Pen pen, bool onMem)
        {
            // Reads p[0] of the PointF[] data, converts it with MemTY and adds the drag offset.
            // Every branch below draws relative to this point and returns, and every branch except
            // default stores a hit box in rectf.
            float cx, cy, temp;
            PointF[] p = (PointF[])data;
            map.MemTY(p[0].X, p[0].Y, out cx, out cy);
            cx = cx + this.deltaX;
            cy = cy + this.deltaY;
            float x = cx;
            float y = cy;
            int id = 0;
            // row (12/ScalefX) offsets the mark's anchor from the point, and width (28/ScalefX) is
            // the hit-box side. Most marks are anchored at (x - row, y + row), while the box
            // starts at (x - row, y - row). Example: ScalefX 2 gives row 6 and width 14.
            float row = 12 / map.ScalefX;
            float width = 28 / map.ScalefX;
            float n, m, a, b;
            PointF[] t;
            #region
            // Each weather ID picks the id handed to the private DrawWeather overload or to
            // DrawCloudAmount. These ids are drawing indices for those methods, not the codes
            // SaveMicaps14 writes. For example, XiaoYu is drawn with id 60 but saved as 26.
            switch (this.GlobalMicapsID)
            {
                case MicapsCommonStrs.Symbol.XiaoYu:
                    {
                        id = ID_MICAPS_G; DrawWeather(pDC, x - row, y + row, id, pen);
                        this.rectf = new RectangleF(x - row, y - row, width, width); return;
                    }
                case MicapsCommonStrs.Symbol.ZhongYu:
                    {
                        id = ID_MICAPS_D; DrawWeather(pDC, x - row, y + row, id, pen);
                        this.rectf = new RectangleF(x - row, y - row, width, width); return;
                    }
                case MicapsCommonStrs.Symbol.DaYu:
                    {
                        id = ID_MICAPS_L; DrawWeather(pDC, x - row, y + row, id, pen);
                        this.rectf = new RectangleF(x - row, y - row, width, width); return;
                    }
                case MicapsCommonStrs.Symbol.BaoYu:
                    {
                        id = ID_MICAPS_ZHENGXUE; DrawWeather(pDC, x - row, y + row, id, pen);
                        this.rectf = new RectangleF(x - row, y - row, width, width); return;
                    }
                case MicapsCommonStrs.Symbol.DaBaoYu:
                    {
                        id = ID_MICAPS_WIND_10; DrawWeather(pDC, x - row, y + row, id, pen);
                        this.rectf = new RectangleF(x - row, y - row, width, width); return;
                    }
                case MicapsCommonStrs.Symbol.TeDaBaoYu:
                    {
                        // TeDaBaoYu draws id 102, which the overload enlarges by 1.38. Its anchor
                        // and box start move by only two thirds of row, e.g. about 8 instead of 12
                        // at ScalefX 1.
                        id = ID_MICAPS_WIND_11; DrawWeather(pDC, x - row, y + row * 0.667f, id, pen);
                        this.rectf = new RectangleF(x - row, y - row * 0.667f, width, width); return;
                    }
                case MicapsCommonStrs.Symbol.ZhenYu:
                    {
                        // Literal ids here and below index the overload directly. Values from 4 to
                        // 99 reach DrawWeatherWithShadow rather than the stroke tables.
                        id = 0x50; DrawWeather(pDC, x - row, y + row, id, pen);
                        this.rectf = new RectangleF(x - row, y - row, width, width); return;
                    }
                case MicapsCommonStrs.Symbol.QingDongYu:
                    {
                        id = ID_MICAPS_BAOXUE; DrawWeather(pDC, x - row, y + row, id, pen);
                        this.rectf = new RectangleF(x - row, y - row, width, width); return;
                    }
                case MicapsCommonStrs.Symbol.DongYu:
                    {
                        id = 0x43; DrawWeather(pDC, x - row, y + row, id, pen);
                        this.rectf = new RectangleF(x - row, y - row, width, width); return;
                    }
                case MicapsCommonStrs.Symbol.YuXue:
                    {
                        // The snow branches replace the colour chosen by Draw: Goldenrod when
                        // selected, green otherwise, with the off-memory magenta still winning
                        // when onMem is false. Width is forced to 2. The pen belongs to Draw,
                        // which disposes it after this call, so these changes do not carry over to
                        // other symbols.
                        id = ID_MICAPS_SHUANGDONG2;
                        pen.Width = 2f;
                        if (this.selected)
                            pen.Color = Color.Goldenrod;
                        else
                            pen.Color = Color.FromArgb(2, 221, 0);
                        if (!onMem)
                            pen.Color = Color.FromArgb(170, 10, 170);
                        DrawWeather(pDC, x - row, y + row, id, pen);
                        this.rectf = new RectangleF(x - row, y - row, width, width); return;
                    }
                case MicapsCommonStrs.Symbol.XiaoXue:
                    {
                        id = ID_MICAPS_MAI;
                        pen.Width = 2f;
                        if (this.selected)
                            pen.Color = Color.Goldenrod;
                        else
                            pen.Color = Color.FromArgb(2, 221, 0);
                        if (!onMem)
                            pen.Color = Color.FromArgb(170, 10, 170);
                        DrawWeather(pDC, x - row, y + row, id, pen);
                        this.rectf = new RectangleF(x - row, y - row, width, width); return;
                    }
                case MicapsCommonStrs.Symbol.ZhongXue:
                    {
                        id = 71;
                        pen.Width = 2f;
                        if (this.selected)
                            pen.Color = Color.Goldenrod;
                        else
                            pen.Color = Color.FromArgb(2, 221, 0);
                        if (!onMem)
                            pen.Color = Color.FromArgb(170, 10, 170);
                        DrawWeather(pDC, x - row, y + row, id, pen);
                        this.rectf = new RectangleF(x - row, y - row, width, width); return;
                    }
                case MicapsCommonStrs.Symbol.DaXue:
                    {
                        id = 73;
                        pen.Width = 2f;
                        if (this.selected)
                            pen.Color = Color.Goldenrod;
                        else
                            pen.Color = Color.FromArgb(2, 221, 0);
                        if (!onMem)
                            pen.Color = Color.FromArgb(170, 10, 170);
                        DrawWeather(pDC, x - row, y + row, id, pen);
                        this.rectf = new RectangleF(x - row, y - row, width, width); return;
                    }
                case MicapsCommonStrs.Symbol.BaoXue:
                    {
                        id = 75;
                        pen.Width = 2f;
                        if (this.selected)
                            pen.Color = Color.Goldenrod;
                        else
                            pen.Color = Color.FromArgb(2, 221, 0);
                        if (!onMem)
                            pen.Color = Color.FromArgb(170, 10, 170);
                        DrawWeather(pDC, x - row, y + row, id, pen);
                        this.rectf = new RectangleF(x - row, y - row, width, width); return;
                    }
                case MicapsCommonStrs.Symbol.ZhenXue:
                    {
                        id = 85;
                        pen.Width = 2f;
                        if (this.selected)
                            pen.Color = Color.Goldenrod;
                        else
                            pen.Color = Color.FromArgb(2, 221, 0);
                        if (!onMem)
                            pen.Color = Color.FromArgb(170, 10, 170);
                        DrawWeather(pDC, x - row, y + row, id, pen);
                        this.rectf = new RectangleF(x - row, y - row, width, width); return;
                    }
                case MicapsCommonStrs.Symbol.FuChen:
                    {
                        id = 0x06; DrawWeather(pDC, x - row, y + row, id, pen);
                        this.rectf = new RectangleF(x - row, y - row, width, width); return;
                    }
                case MicapsCommonStrs.Symbol.YangSha:
                    {
                        id = 0x07; DrawWeather(pDC, x - row, y + row, id, pen);
                        this.rectf = new RectangleF(x - row, y - row, width, width); return;
                    }
                case MicapsCommonStrs.Symbol.QiangShaBao:
                    {
                        id = ID_MICAPS_WIND_08; DrawWeather(pDC, x - row, y + row, id, pen);
                        this.rectf = new RectangleF(x - row, y - row, width, width); return;
                    }
                case MicapsCommonStrs.Symbol.ShaBao:
                    {
                        id = ID_MICAPS_BINBAO; DrawWeather(pDC, x - row, y + row, id, pen);
                        this.rectf = new RectangleF(x - row, y - row, width, width); return;
                    }
                case MicapsCommonStrs.Symbol.QingTian:
                    {
                        // Cloud-amount marks pass an index into CloudAmount and are drawn at the
                        // point itself, not at the row-shifted anchor used by the weather ids. The
                        // hit box still uses the row offset.
                        id = 0x00; DrawCloudAmount(pDC, x, y, id, pen);
                        this.rectf = new RectangleF(x - row, y - row, width, width); return;
                    }
                case MicapsCommonStrs.Symbol.DuoYun:
                    {
                        id = 0x04; DrawCloudAmount(pDC, x, y, id, pen);
                        this.rectf = new RectangleF(x - row, y - row, width, width); return;
                    }
                case MicapsCommonStrs.Symbol.YingTian:
                    {
                        id = 0x08; DrawCloudAmount(pDC, x, y, id, pen);
                        this.rectf = new RectangleF(x - row, y - row, width, width); return;
                    }
                case MicapsCommonStrs.Symbol.QingWu:
                    {
                        id = 10;
                        DrawWeather(pDC, x - row, y + row, id, pen);
                        this.rectf = new RectangleF(x - row, y - row, width, width);
                        return;
                    }
                case MicapsCommonStrs.Symbol.Wu:
                    {
                        id = ID_MICAPS_YANGSHA;
                        DrawWeather(pDC, x - row, y + row, id, pen);
                        this.rectf = new RectangleF(x - row, y - row, width, width);
                        return;
                    }
                case MicapsCommonStrs.Symbol.LeiBao:
                    {
                        // LeiBao, like TaiFeng, recolours the pen red-orange, or Green when
                        // selected, with the off-memory magenta taking priority. The width stays
                        // as Draw set it.
                        id = 0x5f;
                        if (this.selected)
                            pen.Color = Color.Green;
                        else
                            pen.Color = Color.FromArgb(253, 22, 11);
                        if (!onMem)
                            pen.Color = Color.FromArgb(170, 10, 170);
                        DrawWeather(pDC, x - row, y + row, id, pen);
                        this.rectf = new RectangleF(x - row, y - row, width, width); return;
                    }
                case MicapsCommonStrs.Symbol.BingBao:
                    {
                        id = 0x57;
                        DrawWeather(pDC, x - row, y + row, id, pen);
                        this.rectf = new RectangleF(x - row, y - row, width, width); return;
                    }
                case MicapsCommonStrs.Symbol.ShuangDong:
                    {
                        // Builds an axis-aligned rectangle around the point, m across and |a| up
                        // and down, and draws three of its sides (t0-t1, t0-t3, t2-t1), leaving
                        // t3-t2 undrawn. Example: scale 0.4 and ScalefX 1 give m 10 and a -8, so
                        // the corners are (x-10, y-8), (x+10, y-8), (x+10, y+8), (x-10, y+8).
                        t = new PointF[4];
                        m = 25 * this.scale / map.ScalefX;
                        a = -20 * this.scale / map.ScalefX;
                        pen.Width = 2f;
                        t[0] = new PointF(x - m, y + a);
                        t[1] = new PointF(x + m, y + a);
                        t[2] = new PointF(x + m, y - a);
                        t[3] = new PointF(x - m, y - a);
                        // The shadow pass uses a 2.2/(2·ScalefX) offset. The pen width set to 2
                        // above applies to both passes.
                        OPENGL.gl.PushMatrix();
                        OPENGL.gl.Translatef(2.2f / (2 * map.ScalefX), -2.2f / (2 * map.ScalefX), 0);
                        pDC.DrawLine(Color.Black, t[0].X, t[0].Y, t[1].X, t[1].Y, pen.Width);
                        pDC.DrawLine(Color.Black, t[0].X, t[0].Y, t[3].X, t[3].Y, pen.Width);
                        pDC.DrawLine(Color.Black, t[2].X, t[2].Y, t[1].X, t[1].Y, pen.Width);
                        OPENGL.gl.PopMatrix();
                        pDC.DrawLine(pen.Color, t[0].X, t[0].Y, t[1].X, t[1].Y, pen.Width);
                        pDC.DrawLine(pen.Color, t[0].X, t[0].Y, t[3].X, t[3].Y, pen.Width);
                        pDC.DrawLine(pen.Color, t[2].X, t[2].Y, t[1].X, t[1].Y, pen.Width);
                        this.rectf = new RectangleF(x - row, y - row, width, width); return;
                    }
                case MicapsCommonStrs.Symbol.XuanZhuanFeng:
                    this.rectf = new RectangleF(x - row, y - row, width, width); return;
                case MicapsCommonStrs.Symbol.TaiFeng:
                    {
                        if (this.selected)
                            pen.Color = Color.Green;
                        else
                            pen.Color = Color.FromArgb(253, 22, 11);
                        if (!onMem)
                            pen.Color = Color.FromArgb(170, 10, 170);

                        // g and r place the start of the two strokes on opposite sides of the
                        // centre, rr is the ellipse size, and the stroke ends sit rr across and rl
                        // up or down. All are divided by ScalefX. At ScalefX 1 the first stroke
                        // runs from (x-4, y+4.475) to (x+6, y+12) and the second is its mirror.
                        // The shadow pass is DimGray instead of black.
                        float g, r;
                        g = 4 / map.ScalefX;
                        r = 4.475f / map.ScalefX;
                        float rr = 6 / map.ScalefX;
                        float rl = 12 / map.ScalefX;
                        OPENGL.gl.PushMatrix();
                        OPENGL.gl.Translatef(2.2f / (2 * map.ScalefX), -2.2f / (2 * map.ScalefX), 0);
                        pDC.DrawEllipse(Color.DimGray, x, y, rr, rr, (int)pen.Width);
                        pDC.DrawLine(Color.DimGray, x - g, y + r, x + rr, y + rl, pen.Width);
                        pDC.DrawLine(Color.DimGray, x + g, y - r, x - rr, y - rl, pen.Width);
                        OPENGL.gl.PopMatrix();
                        pDC.DrawLine(pen.Color, x - g, y + r, x + rr, y + rl, pen.Width);
                        pDC.DrawLine(pen.Color, x + g, y - r, x - rr, y - rl, pen.Width);
                        pDC.DrawEllipse(pen.Color, x, y, rr, rr, (int)pen.Width);
                        this.rectf = new RectangleF(x - row, y - row, width, width); return;
                    }
                case MicapsCommonStrs.Symbol.Yan:
                    {
                        id = 0x04; DrawWeather(pDC, x - row, y + row, id, pen);
                        this.rectf = new RectangleF(x - row, y - row, 28, 28); return;
                    }
                case MicapsCommonStrs.Symbol.Mai:
                    {
                        id = 0x05; DrawWeather(pDC, x - row, y + row, id, pen);
                        this.rectf = new RectangleF(x - row, y - row, 28, 28); return;
                    }
                // scale is saved and restored because it is an instance field that
                // DrawCloudAmount, DrawSymbolDM and DrawWeatherWithShadow read. Without the
                // restore, every repaint would shrink the mark again. kind chooses the mark: 1
                // gives cloud index 0 at half scale, 2 gives id 70 at half scale, 3 to 6 give ids
                // 103 to 106 at 0.4 of scale, and anything else gives id 60 at full scale.
                case MicapsCommonStrs.Symbol.PointSign:
                    float save;
                    save = scale;

                    if (this.kind == 1)
                    {
                        id = 0x00; this.scale = this.scale * 0.5f; DrawCloudAmount(pDC, x, y, id, pen);
                    }
                    else
                    {
                        if (this.kind == 2)
                        {
                            id = ID_MICAPS_MAI;
                            scale = scale * 0.5f;
                        }
                        else if (this.kind == 3)
                        {
                            id = ID_MICAPS_WIND_12;
                            scale = scale * 0.4f;
                        }
                        else if (this.kind == 4)
                        {
                            id = ID_MICAPS_WIND_NUM;
                            scale = scale * 0.4f;
                        }
                        else if (this.kind == 5)
                        {
                            id = 105;
                            scale = scale * 0.4f;
                        }
                        else if (this.kind == 6)
                        {
                            id = 106;
                            scale = scale * 0.4f;
                        }
                        else
                        {
                            id = ID_MICAPS_G;
                        }
                    }
                    // Kind 0 uses the full anchor offset and box. Every other kind, including
                    // unknown kinds that fell through to id 60, uses half the offset and half the
                    // box, e.g. a 14-unit box from (x-6, y-6) at ScalefX 1. Kind 1 is not passed
                    // to DrawWeather because its cloud mark was already drawn above.
                    if (this.kind == 0)
                    {
                        DrawWeather(pDC, x - row, y + row, id, pen);
                        this.rectf = new RectangleF(x - row, y - row, width, width);
                    }
                    else
                    {
                        if (this.kind != 1)
                        {
                            DrawWeather(pDC, x - row / 2, y + row / 2, id, pen);
                        }
                        this.rectf = new RectangleF(x - row / 2, y - row / 2, width / 2, width / 2);
                    }
                    // Restores the caller-visible scale. This must run on every path through this
                    // case, since it falls through to return with no other exit.
                    scale = save;
                    return;

                // Unknown IDs draw nothing and leave rectf as it was, so Selected keeps testing
                // the previous box.
                default:
                    return;
            }
            #endregion
        }

        /// <summary>
        /// Draws one numbered mark at (x, y). Ids below 4, above 199 and exactly 100 are ignored.
        /// Ids 107 to 199 are folded down by 100, e.g. 150 becomes 50. Ids 101 to 106 are drawn
        /// from the Weather stroke tables with a black shadow pass. All others, 4 to 99 after
        /// folding, go to GLGraphics.DrawWeatherWithShadow with the current scale and pen colour.
        /// </summary>
        private void DrawWeather(GLGraphics pDC, float x, float y, int id, Pen pen)
        {
            if (id < 4 || id > 199 || id == 100)
            {
                return;
            }
            if (id > 106)
            {
                id = id - 100;
            }
            // Weather[id - 2] holds MW{id}, so id 101 reads MW101 at index 99. MW106 at index 104
            // is the last entry, and 106 is the highest id that can reach this point.
            if (id >= ID_MICAPS_WIND_10)
            {
                float save2;
                save2 = scale;

                // Id 102 is drawn 1.38 times larger by raising scale for this call, e.g. 0.4
                // becomes 0.552. save2 restores the field before returning, so the next mark is
                // unaffected.
                if (id == ID_MICAPS_WIND_11)
                {
                    scale = scale * 1.38f;
                }
                // The shadow pass uses pen1 (black, 1 wide) in a matrix shifted by 2.7/(2·ScalefX)
                // and -2.6/(2·ScalefX). The coloured pass uses the caller's pen and its width.
                OPENGL.gl.PushMatrix();
                OPENGL.gl.Translatef(2.7f / (2 * map.ScalefX), -2.6f / (2 * map.ScalefX), 0);
                DrawSymbolDM(pDC, x, y, (int[,])Weather[id - 2], pen1);
                OPENGL.gl.PopMatrix();
                DrawSymbolDM(pDC, x, y, (int[,])Weather[id - 2], pen);

                scale = save2;
                return;
            }
            // The remaining ids go to the library call with scale, the pen colour and a black
            // shadow colour; the other numeric arguments are fixed.
            pDC.DrawWeatherWithShadow(x, y, id, scale, pen.Color, 2, 1.15f, 1.05f, Color.Black);
        }


        /// <summary>
        /// Black pen shared by every shadow pass that goes through DrawSymbolDM or DrawSymbolDM22
        /// for this instance. Its colour is never changed here.
        /// </summary>
        public Pen pen1 = new Pen(Color.Black, 1f);
        /// <summary>
        /// Draws CloudAmount[id] at (x, y) with a unit of scale/2.4, about 0.167 at the default
        /// scale 0.4. Negative ids draw nothing, and ids above 9 are drawn as 9. As with the
        /// weather tables, a black pen1 pass in a matrix shifted by 2.0/(2·ScalefX) comes first and
        /// the caller's pen second.
        /// </summary>
        private void DrawCloudAmount(GLGraphics pDC, float x, float y, int id, Pen pen)
        {
            float r;
            r = scale / 2.4f;
            if (id < 0)
            {
                return;
            }
            if (id > 9)
            {
                id = 9;
            }
            OPENGL.gl.PushMatrix();
            OPENGL.gl.Translatef(2.0f / (2 * map.ScalefX), -2.0f / (2 * map.ScalefX), 0);
            DrawSymbolDM22(pDC, x, y, (int[,])CloudAmount[id], r, pen1);
            OPENGL.gl.PopMatrix();
            DrawSymbolDM22(pDC, x, y, (int[,])CloudAmount[id], r, pen);
        }


        /// <summary>
        /// Interprets a stroke table row by row, starting at (bx, by) with the unit bl. Opcode 999
        /// moves the pen by the row's offset; 888 draws a 1-wide line to the offset point and moves
        /// there; 777 draws an ellipse outline at the pen point, both axes equal to the second
        /// column times the unit. Other opcodes are skipped. The loop stops at a row whose first
        /// column is 0, so a table without that row reads past its end and throws
        /// IndexOutOfRangeException.
        /// </summary>
        private void DrawSymbolDM22(GLGraphics g, float bx, float by, int[,] pS, float bl, Pen pen)
        {
            float cx, cy, tox, toy;
            System.Drawing.Brush T_Brush = new SolidBrush(pen.Color);
            cx = bx;
            cy = by;
            tox = cx;
            toy = cy;
            float x, y;
            int i = 0;
            while ((pS[i, 0] != 0))
            {
                // Offsets go from table units to drawing units: x = dx·bl/ScalefX, and y is
                // negated here and again by toy - y, so the net move is +dy·bl/ScalefX. Example:
                // bl 0.1667, ScalefX 1 and the row {888, 0, -80} draw a line about 13.3 units
                // toward smaller y.
                x = (pS[i, 1] * bl) / map.ScalefX;
                y = -pS[i, 2] * bl / map.ScalefX;
                switch (pS[i, 0])
                {
                    case 888:
                        {
                            cx = tox + x;
                            cy = toy - y;
                            g.DrawLine(pen.Color, tox, toy, cx, cy, 1);
                            tox = cx;
                            toy = cy;
                            break;
                        }
                    case 777:
                        {
                            g.DrawEllipse(pen.Color, cx, cy, x, x, pen.Width);
                            break;
                        }
                    case 999:
                        {
                            cx = tox + x;
                            cy = toy - y;
                            tox = cx;
                            toy = cy;
                            break;
                        }
                }
                i += 1;
            }
            T_Brush.Dispose();
        }

        /// <summary>
        /// Same interpreter as DrawSymbolDM22, except that the unit is the scale field instead of a
        /// parameter, lines use the pen's width, and 777 fills the ellipse with a SolidBrushs of
        /// the pen colour instead of outlining it.
        /// </summary>
        private void DrawSymbolDM(GLGraphics g, float bx, float by, int[,] pS, Pen pen)
        {
            float cx, cy, tox, toy;
            System.Drawing.Brush T_Brush = new SolidBrush(pen.Color);
            cx = bx;
            cy = by;
            tox = cx;
            toy = cy;
            float x, y;
            int i = 0;
            while ((pS[i, 0] != 0))
            {
                x = (pS[i, 1] * scale) / map.ScalefX;
                y = -(pS[i, 2]) * scale / map.ScalefX;
                switch (pS[i, 0])
                {
                    case 888:
                        {
                            cx = tox + x;
                            cy = toy - y;
                            g.DrawLine(pen.Color, tox, toy, cx, cy, pen.Width);
                            tox = cx;
                            toy = cy;
                            break;
                        }
                    case 777:
                        {
                            g.FillEllipse(new SolidBrushs(pen.Color), cx, cy, x, x);
                            break;
                        }
                    case 999:
                        {
                            cx = tox + x;
                            cy = toy - y;
                            tox = cx;
                            toy = cy;
                            break;
                        }
                }
                i += 1;
            }
            T_Brush.Dispose();
        }
        /// <summary>
        /// Stroke tables are rows of {opcode, dx, dy}. DrawSymbolDM22 reads the MN tables and
        /// DrawSymbolDM the MW tables. Offsets are relative to the current pen point, the 777 size
        /// comes from dx alone, and each table must end with a {0, 0, 0} row.
        /// </summary>
        static int[,] MN0 = new int[,]
            {
                {777,40,0},{999,0,0},{0,0,0}
            };
        //0% Sunny
        static int[,] MN1 = new int[,]
            {
                {777,40,0},{999,0,40},{888,0,-80},{999,0,40},{0,0,0}
            };
        //10 % Cloudless
        static int[,] MN2 = new int[,]
            {
                {777,40,0},{888,0,40},{999,4,-2},{888,0,-38},
                {999,4,0},{888,0,36},{999,4,-1},{888,0,-35},
                {999,4,0},{888, 0,33},{999,4,-1},{888, 0,-32},
                {999,4 ,0},{888 ,0 ,29},{999, 4,-3},{888 ,0 ,-26},
                {999, 4,0},{888 ,0 ,19},{999 ,4 ,-6},{888 ,0 ,-13},
                {999 ,4 ,0},{888 ,-39 ,0},{0,0,0}
            };
        //20 %
        static int[,] MN3 = new int[,]
            {
                {777,40,0},{999,0,-40},{888,0,80},
                {999,4,-2},{888,0,-38},{999,4,0},
                {888 ,0,36},{999 ,4, -1},{888, 0, -35},{999, 4,0},
                {888, 0 ,33},{999, 4, -1},{888 ,0, -32},{999 ,4 ,0},
                {888 ,0, 29},{999, 4, -3},{888, 0, -26},{999 ,4, 0},
                {888, 0, 19},{999, 4 ,-6},{888, 0, -13},{999, 4 ,0},
                {888 ,-39 ,0},{0,0,0}
            };

        //30 %
        static int[,] MN4 = new int[,]
            {
                {777,40,0},{999,0,-40},{888,0,80},
                {999,4,0},{888,0,-80},{999,4,1},
                {888 ,0 ,78},{999, 4,-1},{888, 0, -76},{999, 4 ,1},
                {888 ,0 ,74},{999, 4, -2},{888 ,0 ,-70},{999,4,2},
                {888 ,0 ,65},{999 ,4 ,-3},{888 ,0 ,-58},{999 ,4 ,5},
                {888 ,0, 48},{999 ,4 ,-7},{888 ,0 ,-35},
                {999,-36,34},{0,0,0}
            };

        //40 %
        static int[,] MN5 = new int[,]
            {
                {777,40,0},{999,0,-40},{888 ,0 ,80},
                {999,4,-1},{888,0,-78},{999,4 ,1},
                {888 ,0 ,76},{999 ,4,-1},{888,0,-74},{999,4,1},
                {888,0, 72},{999,4 ,-1},{888,0,-70},{999,4,2},
                {888,0,66},{999 ,4,-3},{888,0,-60},{999,4,7},
                {888,0,46},{999,4,-6},{888,0,-34},{999,4,17},
                {888,-80,0},{999,40,0},{0,0,0}
            };

        //50%
        static int[, ] MN6 = new int[,]
            {
                {777,40,0},{999,0,-40},{888,0,80},
                {999,4,-1},{888,0,-78},{999,4 ,1},
                {888 ,0 ,76},{999 ,4,-1},{888,0,-74},{999,4,1},
                {888,0, 72},{999,4 ,-1},{888,0,-70},{999,4,2},
                {888,0,66},{999 ,4,-3},{888,0,-60},{999,4,7},
                {888,0,46},{999,4,-6},{888,0,-34},{999,4,17},
                {888,-80,0},{999,1,-4},{888,78, 0},{999,-1,-4},
                {888,-76,0},{999,1,-4},{888,74, 0},{999,-1,-4},
                {888,-72,0},{999,1,-4},{888,70, 0},{999,-2,-4},
                {888,-66,0},{999,3,-4},{888,60, 0},{999,-7,-4},
                {888,-46,0},{999,6,-4},{888,34, 0},{999,-17,36},
                {0,0,0}
            };

        //60%
        static int[,] MN7 = new int[,]
            {
                {777,40,0},{999,-12,32},{888,0,-64},{999,-4,-4},
                {888,0, 72},{999,-4 ,-1},{888,0,-70},{999,-4,2},
                {888,0,66},{999 ,-4,-3},{888,0,-60},{999,-4,7},
                {888,0,46},{999,-4,-6},{888,0,-34},{999,48,49},
                {888,-24,0},{999,28,4},{888,-32,0},{999,4,-68},
                {888,24,0},{999,-28,-4},{888,32,0},{999,-4,4},
                {888,0,64},{999,4,4},{888,0,-72},{999,4 ,1},
                {888,0,70},{999,4 ,-2},{888,0,-66},{999,4 ,3},
                {888,0,60},{999,4 ,-7},{888,0,-46},{999,4 ,6},
                {888,0,34},{999,-36 ,-17},{0,0,0}
            };

        //70%
        static int[,] MN8 = new int[,]
            {
                {777,40,0},{999,0,-40},{888 ,0 ,80},
                {999,4,0},{888,0,-80},{999,4,1},
                {888 ,0 ,78},{999, 4,-1},{888, 0, -76},{999, 4 ,1},
                {888 ,0 ,74},{999, 4, -2},{888 ,0 ,-70},{999,4,2},
                {888 ,0 ,65},{999 ,4 ,-3},{888 ,0 ,-58},{999 ,4 ,5},
                {888 ,0, 48},{999 ,4 ,-7},{888 ,0 ,-35},{999 ,-40 ,58},
                {888 ,0 ,-80},{999 ,-4 ,1},
                {888 ,0 ,78},{999, -4,-1},{888, 0, -76},{999, -4 ,1},
                {888 ,0 ,74},{999, -4, -2},{888 ,0 ,-70},{999,-4,2},
                {888 ,0 ,65},{999,-4,-3},{888 ,0 ,-58},{999 ,-4 ,5},
                {888 ,0, 48},{999 ,-4 ,-7},{888 ,0,-35},{999 ,36 ,17},
                {0,0,0}
            };
        //80 %
        static int[,] MN9 = new int[,]
            {
                {777,40,0},{999,-23,23},{888,47,-47},
                {999,-47,0},{888,47,47},{999,-47,-47},{0,0,0}
            };
        //90%
        static int[,] MN10 = new int[,]
            {
                {777,40,0},{999,-40,0},{888,80,0},
                {999,-40,0},{0,0,0}
            };
        //100%

        #region 绘制气象
        static int[,] MW2 = new int[,]
            {
                {999,5,-10},{888,25,-50},
                {888,25,50},{888,-50,0},{999,55,10},{0,0,0}
            };
        //22
        static int[,] MW3 = new int[,]
            {
                {999,1,-65},{888,0,60},{888,45,0},{888,-20,-20},
                {888,20,-40},{888,0,10},{888,0,-10},{888,-10,0},
                {999,15,65},{0,0,0}
            };
        //24
        static int[,] MW4 = new int[,]
            {
                {999,10,-60},{888,0,40},{888,10,0},{888,10,-10},{888,5,0},
                {888,10,10},{888,5,0},{888,10,-10},{999,0,30},{0,0,0}
            };

        //25
        static int[,] MW5 = new int[,]
            {
                {999,30,-30},{888,0,-10},{888,-10,-10},{888,-10,0},{888,-10,10},
                {888,0,10},{888,10,10},{888,10,0},{888,10,-10},{888,10,10},
                {888,10,0},{888,10,-10},{888,0,-10},{888,-10,-10},{888,-10,0},
                {888,-10,10},{999,30,40},{0,0,0}
            };

        //26
        static int[,] MW6 = new int[,]
            {
                {999,40,-10},{888,-10,10},{888,-10,0},{888,-10,-10},
                {888,0,-10},{888,30,-20},{888,0,-10},{888,-10,-10},
                {888,-10,0},{888,-10,10},{999,60,60},{0,0,0}
            };

        //27
        static int[,] MW7 = new int[,]
            {
                {999,50,-30},{888,-5,10},{888,-20,0},{888,-10,-5},
                {888,0,-10},{888,35,-10},{888,0,-10},{888,-10,-5},
                {888,-20,0},{888,-5,10},{999,17,-20},{888,0,75},
                {888,-10,-10},{888,10,10},{888,10,-10},{999,17,5},
                {0,0,0}
            };

        //28
        static int[,] MW8 = new int[,]
            {
                {999,40,10},{888,-20,-20},{888,0,-15},{888,10,-5},{888,10,0},
                {888,10,5},{888,0,10},{888,-10,5},{888,-10,0},{888,-10,-5},
                {888,-5,-15},{888,0,-10},{888,5,-15},{888,10,-5},{888,10,0},
                {888,10,5},{888,0,10},{888,-10,5},{888,-10,0},{888,-10,-5},
                {888,0,-15},{888,20,-20},{999,30,80},{0,0,0}
            };

        //29
        static int[,] MW9 = new int[,]
            {
                {999,5,-5},{888,-10,-20},{888,0,-20},
                {888,10,-20},{999,-5,65},{999,40,-10},{888,-5,10},
                {888,-10,0},{888,-5,-10},{888,0,-15},{888,20,-20},{888,0,-15},
                {888,-5,-10},{888,-10,0},{888,-5,10},{999,-10,25},{888,50,0},
                {888,-10,10},{888,10,-10},{888,-10,-10},{999,5,40},{888,10,-20},
                {888,0,-20},{888,-10,-20},{999,10,65},{0,0,0}
            };

        //30
        static int[,] MW10 = new int[,]
            {
                {999,0,-30},{888,60,0},{999,0,-30},{888,-60,0},
                {999,65,50},{0,0,0}
            };

        //31
        static int[,] MW11 = new int[,]
            {
                {999,0,-20},{888,20,0},{999,20,0},{888,20,0},{999,0,-20},{888,-20,0},
                {999,-20,0},{888,-20,0},{999,0,-20},{888,20,0},{999,20,0},{888,20,0},
                {999,0,60},{0,0,0}
            };

        //32
        static int[,] MW12 = new int[,]
            {
                {999,0,-20},{888,20,0},{999,20,0},{888,20,0},{999,0,-20},{888,-20,0},
                {999,-20,0},{888,-20,0},{999,0,-20},{888,60,0},{999,0,60},
                {0,0,0}
            };

        //33
        static int[,] MW13 = new int[,]
            {
                {999,40,0},{888,-30,-30},{888,40,-40},{888,-10,20},{888,10,-20},
                {888,-20,10},{999,20,60},{0,0,0}
            };

        //34
        static int[,] MW14 = new int[,]
            {
                {999,25,-20},{777,5,0},{999,-30,-10},
                {888,20,-20},{888,20,0},{888,20,20},{999,0,30},{0,0,0}
            };

        //35
        static int[,] MW15 = new int[,]
            {
                {999,25,-35},{777,5,0},{999,-30,-30},
                {888,15,20},{888,0,20},{888,-10,20},{999,60,0},
                {888,-15,-20},{888,0,-20},{888,15,-20},{999,0,65},{0,0,0}
            };

        //36
        static int[,] MW16 = new int[,]
            {
                {999,25,-35},{777,5,0},{999,-15,30},
                {888,-15,-20},{888,0,-20},{888,15,-20},{999,30,0},
                {888,15,20},{888,0,20},{888,-15,20},{999,15,5},{0,0,0}
            };

        //37
        static int[,] MW17 = new int[,]
            {
                {999,10,-10},{888,-10,-15},{888,0,-20},{888,10,-15},{999,15,5},
                {888,0,40},{888,30,0},{888,-15,-15},{888,15,-25},{888,5,10},
                {888,-5,-10},{888,-10,5},{999,20,-10},{888,10,15},{888,0,20},
                {888,-15,15},{999,10,10},{0,0,0}
            };

        //38
        static int[,] MW18 = new int[,]
            {
                {999,10,0},{888,20,-70},{888,20,70},
                {888,-20,-20},{888,-20,20},{999,50,0},{0,0,0}
            };

        //39
        static int[,] MW19 = new int[,]
            {
                {888,20,-10},{888,0,-50},{888,-20,-10},{999,60 ,0},{888,-20,10},
                {888,0,50},{888,20,10},{999,0,0},{0,0,0}
            };
        //40
        static int[,] MW20 = new int[,]
            {
                {999,0,-70},{888,60,0},{888,0,70},{888,-60,0},{999,30,-30},
                {777,8,0},
                {999,10,-5},{888,-25,-20},{999,45,55},{0,0,0}
            };

        //41
        static int[,] MW21 = new int[,]
            {
                {999,0,-70},{888,60,0},{888,0,70},{888,-60,0},{999,30,-35},
                {777,8,0},
                {999,30,35},{0,0,0}
            };

        //42
        static int[,] MW22 = new int[,]
            {
                {999,0,-70},{888,60,0},{888,0,70},{888,-60,0},{999,10,-15},
                {888,40,-40},{999,-40,0},{888,40,40},
                {999,0,-20},{888,-40,0},
                {999,50,35},{0,0,0}
            };

        //43
        static int[,] MW23 = new int[,]
            {
                {999,0,-70},{888,60,0},{888,0,70},{888,-60,0},{999,10,-20},
                {888,40,-50},{999,-40,0},{888,40,50},
                {999,0,-25},{888,-40,0},{999,20,30},
                {777,6,0},{999,25,15},{0,0,0}
            };

        //44
        static int[,] MW24 = new int[,]
            {
                {999,0,-70},{888,60,0},{888,0,70},{888,-60,0},{999,15,-50},
                {888,-5,10},{888,0,10},{888,5,10},{888,10,0},{888,10,-30},
                {888,5,0},{888,10,10},{888,0,10},{888,-2,10},{999,20,20},
                {0,0,0}
            };
        //45
        static int[,] MW25 = new int[,]
            {
                {999,0,-70},{888,60,0},{888,0,70},{888,-60,0},{999,15,-30},
                {888,15,-30},{888,15,30},{888,-30,0},
                {999,15,10},{777,3,0},
                {999,30,20},{0,0,0}
            };

        //46
        static int[,] MW26 = new int[,]
            {
                {999,0,-70},{888,60,0},{888,0,70},{888,-60,0},{999,10,-40},
                {888,20,-20},{888,20,20},{888,-40,0},
                {999,5,30},{888,30,-20},{999,-30,0},
                {888,30,20},{888,0,-10},{888,-39,0},{999,45 ,20},
                {0,0,0}
            };

        //47
        static int[,] MW27 = new int[,]
            {
                {999,0,-70},{888,60,0},{888,0,70},{888,-60,0},{999,15,-30},
                {888,15,20},{888,15,-20},{888,-30,0},
                {999,0,-10},{888,30,0},{888,-15,-20},
                {888,-15,20},{999,45,40},
                {0,0,0}
            };

        //48
        static int[,] MW28 = new int[,]
            {
                {999,0 ,-70},{888,60,0},{888,0,70},{888,-60,0},{999,10,-20},
                {888,40,0},{999,0,-15},{888,-40,0},{999,0,-15},{888,40,0},
                {999,15,50},{0,0,0}
            };
        //30
        //30 49
        static int[,] MW29 = new int[,]
            {
                {888,60,0},{888,0,-70},{888,-60,0},{999,15,15},{888,0,40},
                {888,30 ,0},{888,-15,-15},{888,15,-25},{888,5,10},{888,-5,-10},
                {888,-10,5},{999,25,50},{0,0,0}
            };

        //50 
        static int[,] MW30 = new int[,]
            {
                {999,30,-10},{888,-5,10},{888,-10,0},{888,-5,-10},{888,0,-15},
                {888,20,-20}, {888,0,-15},{888,-5,-10},{888,-10,0},{888,-5,10},
                {999,-10,25},{888,50,0},{888,-10,10},{888,10,-10},{888,-10,-10},
                {999,20,-25},{888,0,70},{999,0,0},{0,0,0}
            };

        //51
        static int[,] MW31 = new int[,]
            {
                {999,40,-10},{888,-5,10},{888,-10,0},{888,-5,-10},{888,0,-15},
                {888,20,-20},{888,0,-15},{888,-5,-10},{888,-10,0},{888,-5,10},
                {999,-10,25},{888,50,0},{888,-10,10},{888,10,-10},{888,-10,-10},
                {999,10,45},{0,0,0}
            };

        //52
        static int[,] MW32 = new int[,]
            {
                {999,40,-10},{888,-5,10},{888,-10,0},{888,-5,-10},{888,0,-15},
                {888,20,-20}, {888,0,-15},{888,-5,-10}, {888,-10,0},{888,-5,10},
                {999,-10,25},{888,50,0},{888,-10,10},{888,10,-10},{888,-10,-10},
                {999,-50,-25} ,{888,0,70} ,{999,60,0},{0,0,0}
            };

        //53
        static int[,] MW33 = new int[,]
            {
                {999,30,-10},{888,-5,10},{888,-10,0},{888,-5,-10},{888,0,-15},
                {888,20,-20},{888,0,-15},{888,-5,-10},{888,-10,0},{888,-5,10},
                {999,-10,15},{888,40,0}, {999,0,10},{888,-40,0},{999,50,-5},
                {888,-20,10},{888,20,-10},{888,-20,-10},{999,30,-20},
                {888,0,70},{999,0,0},{0,0,0}
            };

        //54
        static int[,] MW34 = new int[,]
            {
                {999,40,-10},{888,-5,10},{888,-10,0},{888,-5,-10},{888,0,-15},
                {888,20,-20},{888,0,-15},{888,-5,-10},{888,-10,0},{888,-5,10},
                {999,-10,15},{888,40,0},{999,0,10},{888,-40,0},{999,50,-5},
                {888,-20,10},{888,20,-10},{888,-20,-10},
                {999,20,50},{0,0,0}
            };

        //55
        static int[,] MW35 = new int[,]
            {
                {999,40,-10},{888,-5,10},{888,-10,0},{888,-5,-10},{888,0,-15},
                {888,20,-20},{888,0,-15},{888,-5,-10},{888,-10,0},{888,-5,10},
                {999,-10,15},{888,40,0},{999,0,10},{888,-40,0},{999,50,-5},
                {888,-20,10},{888,20,-10},{888,-20,-10},
                {999,-40,50},{888,0,-70},{999,70,70},{0,0,0}
            };

        //56
        static int[,] MW36 = new int[,]
            {
                {999,30,0},{888,0,-70},{888,-10,10},{888,10,-10},{888,10,10},
                {999,-40,25},
                {888,60,0},{888,-10,-10},{888,10,10},{888,-10,10},
                {999,10,25},{0,0,0}
            };

        //57
        static int[,] MW37 = new int[,]
            {
                {999,30,0},{888,0,-70},{888,-10,10},{888,10,-10},{888,10,10},
                {999,-40,20},{888,50,0},{999,10,5},{888,-15,10},{999,-45,-5},
                {888,50,0},{888,10,-5},{888,-15,-10},
                {999 ,15,45},{0,0,0}
            };

        //58
        static int[,] MW38 = new int[,]
            {
                {999,30,-70},{888,0,70},{888,-10,-10},{888,10,10},
                {888,10,-10},{999,-40,-25},{888,60,0},
                {888,-10,-10},{888,10,10},{888,-10,10},
                {999,10,25},{0,0,0}
            };

        //59
        static int[,] MW39 = new int[,]
            {
                {999,30,-70},{888,0,70},{888,-10,-10},{888,10,10},
                {888,10,-10},{999,-40,-30},{888,50,0},{999,10,5},
                {888,-15,10},{999,-45,-5},{888,50,0},{888,10,-5},
                {888,-15,-10},{999,15,45},{0,0,0}
            };

        //60
        static int[,] MW40 = new int[,]
            {
                {999,10,0},{888,-10,-15},{888,0,-20},{888,10,-15},{999,10,10},
                {888,30,0},{999,0,15},{888,-30,0},{999,0,15},{888,30,0},
                {999,10,10},{888,10,-15},{888,0,-20},{888,-10,-10},{999,10,60},
                {0,0,0}
            };
        //60
        static int[,] MW41 = new int[,]
            {
                {999,0,-20},{888,20,0},{999,20,0},{888,20,0},{999,0,-20},{888,-60,0},
                {999,0,-20},{888,20,0},{999,20,0},{888,20,0},{999,0,60},{0,0,0}
            };

        //61
        static int[,] MW42 = new int[,]
            {
                {999,0,-20},{888,15,0},{999,15,0},{888,15,0},{999,0,-20},
                {888,-45,0},{999,0,-20},{888,45,0},{999,15,-10},{888,0,70},
                {999,0,0},{0,0,0}
            };

        //62
        static int[,] MW43 = new int[,]
            {
                {999,0,-20},{888,45,0},{999,0,-20},{888,-45,0},{999,0,-20},
                {888,45,0},{999,15,-10},{888,0,70},{999,0,0},{0,0,0}
            };

        //63
        static int[,] MW44 = new int[,]
            {
                {999,0,-20},{888,20,0},{999,20,0},{888,20,0},{999,0,-20},
                {888,-60,0},{999,0,-20},{888,60,0},{999,0,60},{0,0,0}
            };

        //64
        static int[,] MW45 = new int[,]
            {
                {999,0,-20},{888,60,0},{999,0,-20},{888,-60,0},{999,0,-20},
                {888,60,0},{999,0,60},{0,0,0}
            };

        //65
        static int[,] MW46 = new int[,]
            {
                {888,0,-70},{999,15,50},{888,15,0},{999,15,0},
                {888,15,0},{999,0,-20},{888,-45,0},{999,0,-20},{888,45,0},
                {999,0,60},{0,0,0}
            };

        //66
        static int[,] MW47 = new int[,]
            {
                {888,0,-70},{999,15,50},{888,45 ,0},{999,0,-20},
                {888,-45,0},{999,0,-20},{888,45 ,0},{999,0,50},{0,0,0}
            };

        //67
        static int[,] MW48 = new int[,]
            {
                {999,0,-20},{888,15,0},{888,15,-40},{888,15,40},{888,15,0},
                {999,-10,-20},{888,-40,0},
                {999,-10,-20},{888,60 ,0},{999,0,60},{0 ,0 ,0}
            };

        //68
        static int[,] MW49 = new int[,]
            {
                {999,0,-20},{888,60,0},
                {999,-15,0},{888,-15,-40},{888,-15,40},{999,-5,-20},{888,40,0},
                {999,10,-20},{888,-60,0},{999,60,60},{0,0,0}
            };

        //69
        static int[,] MW50 = new int[,]
            {
                {999,30,-25},{777,3 ,0},{777,10 ,0},{999,10 ,-2},
                {888,-25,-25},{999,45,65},{0,0,0}
            };

        //70
        static int[,] MW51 = new int[,]
            {
                {999,10,-25},{777,5 ,10},{777, 10 ,10},{999,10 ,-5},
                {888,-25,-25},{999,55,30},{777,10 ,10},{777,5 ,10},{999 ,10 ,-5},
                {888 ,-25 ,-25},{999 ,25 ,55},{0 ,0 ,0}
            };

        //71
        static int[,] MW52 = new int[,]
            {
                {999,30,-5},{777,6 ,10},{999,10 ,-5},
                {888,-25,-25},{999,15,-5},{777,6 ,10 },{999,10,-5},{888,-25,-25},{999 ,45,70},{0 ,0 ,0}
            };

        //72

        static int[,] MW53 = new int[,]
            {
                {999,30,-5},{777,5 ,10},{999,10 ,-5},
                {888,-15,-15},{999,-15,-20},{777,5 ,0 },{999,10,-5},{888,-15,-15},
                {999,45,20},{777,5 ,0 },{999,10,-5},{888,-15,-15},{999 ,15 ,65},{0 ,0 ,0}
            };

        //73
        static int[,] MW54 = new int[,]
            {
                {999,35,-5},{777,5 ,0},{999,5 ,-5},
                {888,-10,-10},{999,5 ,-10},{777,5 ,0 },{999,5,-5},{888,-10,-10},
                {999,5 ,-10},{777,5 ,0 },{999,5,-5},{888,-10,-10},{999 ,35 ,70},{0 ,0 ,0}
            };

        //74
        static int[,] MW55 = new int[,]
            {
                {999,30,-5},{777,5 ,0},{999,5 ,-5},
                {888,-10,-10},{999,-20,-10},{777,5 ,0 },{999,5,-5},{888,-10,-10},
                {999 ,55 ,15},{777 ,5 ,0 },{999 ,5 ,-5},{888 ,-10 ,-10},
                {999 ,-20,-15},{777 ,5 ,0 },{999 ,5 ,-5},{888 ,-10 ,-10},
                {999 ,35 ,70},{0 ,0 ,0}
            };

        //75
        static int[,] MW56 = new int[,]
            {
                {999,0,-50},{888,0 ,20},{888,10 ,10},{888 ,10 ,0},{888 ,20,-30},
                {888 ,10 ,0 },{888 ,10,10},{888 ,0,20},{999,-45,-25},{777 ,5 ,0 },
                {999 ,5 ,-5},{888 ,-10 ,-15},{999 ,50 ,65},{0 ,0 ,0}
            };

        //76
        static int[,] MW57 = new int[,]
            {
                {999,0,-50},{888,0 ,20},{888,10 ,10},{888 ,10 ,0},{888 ,20,-30},
                {888 ,10 ,0 },{888 ,10,10},{888 ,0,20},{999,-45,-25},{777 ,5 ,0 },
                {999 ,5 ,-5},{888 ,-10 ,-15},{999 ,35 ,40},{777 ,5 ,0 },
                {999 ,5 ,-5},{888 ,-10 ,-15},{999 ,20 ,45},{0 ,0 ,0}
            };

        //77
        static int[,] MW58 = new int[,]
            {
                {999,30,-5},{777,6 ,0},{999,0,-30},{777 ,8 ,0},{999 ,10 ,-5},
                {888 ,-15 ,-25},{999 ,35 ,70},{0 ,0 ,0}
            };

        //78
        static int[,] MW59 = new int[,]
            {
                {999,35,-5},{777,5 ,0},{999,5 ,-5},
                {888,-10,-10},{999,5 ,-15},{777,5 ,0 },{999,0,-20},{777 ,5 ,0},
                {999 ,5 ,-5},{888 ,-10 ,-10},{999 ,35 ,70},{0 ,0 ,0}
            };

        //79
        static int[,] MW60 = new int[,]
            {
                {999,30,-35},{777,10 ,0},{777,5 ,0},{999,30,35},{0 ,0 ,0}
            };

        //80
        static int[,] MW61 = new int[,]
            {
                {999,10,-35},{777,8 ,0},{999,40,0},{777,8 ,0},{999,10,35},{0 ,0 ,0}
            };

        //81
        static int[,] MW62 = new int[,]
            {
                {999,30,-15},{777,8 ,0},{999,0,-30},{777,8 ,0},{999,30,45},
                {0 ,0 ,0}
            };

        //82
        static int[,] MW63 = new int[,]
            {
                {999,30,-10},{777,8 ,0},{999,-20,-40},{777,8 ,0},{999,40,0},
                {777,8 ,0},{999,10,50},{0 ,0 ,0}
            };

        //83
        static int[,] MW64 = new int[,]
            {
                {999,30,-5},{777,5 ,0},{999,0,-25},{777 ,5 ,0},{999,0,-25},
                {777,5 ,0},{999,30,55},{0 ,0 ,0}
            };

        //84
        static int[,] MW65 = new int[,]
            {
                {999,30,-5},{777,8 ,0},{999,-25,-25},{777 ,8 ,0},{999,50,0},
                {777,8 ,0},{999,-25,-25},{777,8 ,0},{999,30,55},{0 ,0 ,0}
            };

        //85
        static int[,] MW66 = new int[,]
            {
                {999,0,-50},{888,0 ,20},{888, 10 ,10},{888 ,10 ,0},
                {888 ,20,-30},{888 ,10 ,0 },{888 ,10,10},{888 ,0,20},
                {999,-45,-25},{777 ,5 ,0 },{999 ,45 ,45},{0 ,0 ,0}
            };

        //86
        static int[,] MW67 = new int[,]
            {
                {999,0,-50},{888,0 ,20},{888, 10 ,10},{888 ,10 ,0},
                {888 ,20,-30},{888 ,10 ,0 },{888 ,10,10},{888 ,0,20},
                {999,-45,-25},{777 ,5 ,0 },{999 ,30 ,20},
                {777 ,5 ,0 },{999 ,15 ,25},{0 ,0 ,0}
            };

        //87
        static int[,] MW68 = new int[,]
            {
                {999,30,-15},{777,5 ,0},
                {999,-20,-25},{888,40,-30},
                {999,-40,0},{888,40,30},
                {999,0,-15},{888,-40,0},{999,50,55},
                {0,0,0}
            };

        //88
        static int[,] MW69 = new int[,]
            {
                {999,15,0},{888,30,-25},{999,0,20},
                {888,-30,-20},{999,0,10},{888,30,0},
                {999,-15,-25},{777,5 ,0},{999,-15,-15},{888,30,-20},
                {999,-30,0},{888,30,20},
                {999,0,-10},{888,-30,0},{999,45,60},
                {0,0,0}
            };

        //89
        static int[,] MW70 = new int[,]
            {
                {999,10,-10},{888,40,-50},
                {999,0,50},{888,-40,-50},
                {999,-5,25},{888,50,0},
                {999,5,35},
                {0,0,0}
            };

        //90
        static int[,] MW71 = new int[,]
            {
                {999,5,-20},{888,25,-30},
                {999,0,30},{888,-25,-30},
                 {999,-5,15},{888,35,0},
                {999,20,0},{888,35,0},
                {999,-5,-15},{888,-25,30},
                {999,0,-30},{888,25,30},
                {999,5,20},
                {0,0,0}
            };

        //91
        static int[,] MW72 = new int[,]
            {
                {999,15,0},{888,30,-30},
                {999,0,30},{888,-30,-30},
                {999,-5,15},{888,40,0},
                {999,-5,-25},{888,-30,-30},
                {999,30,0},{888,-30,30},
                {999,-5,-15},{888,40,0},
                {999,10,55},
                {0,0,0}
            };

        //92
        static int[,] MW73 = new int[,]
            {
                {999,20,0},{888,25,-25},
                {999,0,25},{888,-25,-25},
                {999,-5,13},{888,35,0},
                {999,25,-28},{888,-25,-30},{999,0,30},{888,25,-30},
                {999,0,15},{888,-25,0},
                {999,-20,0},{888,-25,0},
                {999,0,15},{888,25,-30},
                {999,0,30},{888,-25,-30},{999,70,70},{0,0,0}
            };

        //93
        static int[,] MW74 = new int[,]
            {
                {999,20,0},{888,25,-20},
                {999,0,20},{888,-25,-20},
                {999,-5,10},{888,35,0},{999,0,-25},{888,-35,0},
                {999,5,10},{888,25,-20},{999,0,20},{888,-25,-20},
                {999,0,-5},{888,25,-20},
                {999,0,20},{888,-25,-20},
                {999,-5,10},{888,35,0},{999,10,60},
                {0,0,0}
            };

        //94
        static int[,] MW75 = new int[,]
            {
                {999,25,0},{888,25,-20},
                {999,0,20},{888,-25,-20},{999,-5,10},
                {888,35,0},{999,15,-15},
                {888,-20,-20},
                {999,0,20},{888,20,-20},
                {999,5,10},{888,-30,0},{999,-15,0},{888,-30,0},
                {999,5,10},{888,20,-20},{999,-20,0},{888,20,20},
                {999,0,-25},{888,25,-20},
                {999,0,20},{888,-25,-20},{999,-5,10},
                {888,35,0},{999,20,60},{0,0,0}
            };

        //95
        static int[,] MW76 = new int[,]
            {
                {999,15,-25},{888,-15,-10},{888,15,-10},
                {999,30,0},{888,15,10},{888,-15,10},{999,15,-10},
                {888,-60,0},{999,60,35},{0,0,0}
            };

        //96
        static int[,] MW77 = new int[,]
            {
                {999,30,-5},{888,-30,-55},{888,60,0},
                {888,-30,55},{999,-30,-30},{888,60,0},{999,0,35},{0,0,0}
            };

        //97
        static int[,] MW78 = new int[,]
            {
                {999,30,-30},{888,-15,-5},{888,15,-5},
                {999,50,0},{888,15,5},{888,-15,5},{999,15,-5},
                {888,-80,0},{999,20,25},
                {888,40,-50},{999,0,50},{888,-40,-50},
                {999,55,65},{0,0,0}
            };

        //98
        static int[,] MW79 = new int[,]
            {
                {999,30,-5},{888,-30,-55},{888,60,0},
                {888,-30,55},{999,0,-35},{777,6,0},
                {999,30,40},{0,0,0}
            };

        //99
        static int[,] MW80 = new int[,]
            {
                {999,0,-20},{888,30,-50},{888,30,50},{888,-60,0},{999,30,15},
                {777,6,0},{999,30,5},{0,0,0}
            };

        //100

        static int[,] MW81 = new int[,]
            {
                {999,0,-20},{888,30,-50},{888,30,50},{888,-60,0},
                {999,15,-20},{888,30,0},
                {999,-15,35},{777,6,0},
                {999,30,5},{0,0,0}
            };

        //101
        static int[,] MW82 = new int[,]
            {
                {999,0,-35},{888,30,-50},{888,30,50},{888,-60,0},{999,25,40},
                {777,4,0},
                {999,0,-20},{777,4,0},{999,30,0},{0,0,0}
            };

        //102
        static int[,] MW83 = new int[,]
            {
                {999,0,-35},{888,30,-50},{888,30,50},{888,-60,0},
                {999,10,40},{888,30,-30},{999,0,30},
                {888,-30,-30},
                {999,-5,15},{888,40,0},{999,-20,20},
                {777,3,0},{999,30,-10},{0,0,0}
            };

        //103
        static int[,] MW84 = new int[,]
            {
                {999,0,-30},{888,30,-50},{888,30,50},
                {888,-60,0},{999,15,-20},
                {888,30,0},{999,-30,60},
                {888,30,-30},
                {999,0,30},{888,-30,-30},
                {999,-5,15},{888,40,0},
                {999,-20,20},
                {777,3,0},{999,30,-10},
                {0,0,0}
            };

        //104
        static int[,] MW85 = new int[,]
            {
                {999,0,-30},{888,30,-50},{888,30,50},{888,-60,0},
                {999,10,40},{888,30,-30},{999,0,30},
                {888,-30,-30},
                {999,-5,15},{888,40,0},
                {999,10,5},{0,0,0}
            };

        //105
        static int[,] MW86 = new int[,]
            {
                {999,0,-30},{888,30,-50},{888,30,50},{888,-60,0},
                {999,15,-20},{888,30,0},
                {999,-30,60},{888,30,-30},
                {999,0,30},{888,-30,-30},
                {999,-5,15},{888,40,0},{999,10,5},{0,0,0}
            };

        //106
        static int[,] MW87 = new int[,]
            {
                {999,30,5},{888,-20,-30},{888,40,0},{888,-20,30},
                {999,-30,-40},{888,30,-40},{888,30,40},{888,-60,0},{999,60,35},
                {0,0,0}
            };

        //107
        static int[,] MW88 = new int[,]
            {
                {999,30,5},{888,-20,-30},{888,40,0},{888,-20,30},
                {999,-30,-40},{888,30,-40},{888,30,40},{888,-60,0},{999,25,-15},
                {888,40,0}, {999,15,50},{0,0,0}
            };

        //108
        static int[,] MW89 = new int[,]
            {
                {999,30,5},{888,-20,-30},{888,40,0},{888,-20,30},
                {888,0,-30},
                {999,10,0},{888,0,15},{999,-20,0},{888,0,-15},
                {999,-20,-10},{888,30,-40},{888,30,40},{888,-60,0},
                {999,60,35},{0,0,0}
            };

        //109
        static int[,] MW90 = new int[,]
            {
                {999,30,5},{888,-20,-30},{888,40,0},{888,-20,30},
                {888,0,-30},{999,10,0},{888,0,15},
                {999,-20,0},{888,0,-15},{999,-20,-10},{888,30,-40},
                {888,30,40},{888,-60,0},{999,15,-15},{888,40,0},
                {999,15,50},{0,0,0}
            };

        //110
        static int[,] MW91 = new int[,]
            {
                {888,50,0},{888,0,-70},{888,-50,0},
                {999,5,10},{888,0,45},
                {888,30,0},{888,-15,-20},{888,15,-25},{888,0,10},
                {888,0,-10},{888,-10,3},
                {999,40,22},{777,4,0},{999,5,35},{0,0,0}
            };

        //111
        static int[,] MW92 = new int[,]
            {
                {888,50,0},{888,0,-70},{888,-50,0},{999,5,10},
                {888,0,45},
                {888,30,0},{888,-15,-20},
                {888,15,-25},{888,0,10},
                {888,0,-10},{888,-10,3},{999,40,7},{777,4,0},{999,0,30},{777,4,0},
                {999,5,20},{0,0,0}
            };
        //112
        static int[,] MW93 = new int[,]
            {
                {888,50,0},{888,0,-70},{888,-50,0},
                {999,5,10},{888,0,45},
                {888,30,0},{888,-15,-20},{888,15,-25},
                {888,0,10},{888,0,-10},{888,-13,3},
                {999,40,22},  
                {888,30,0},
                {999,-5,10},
                {888,-20,-20},{999,20 ,0},{888,-20,20},{999,25,25},{0,0,0}
            };

        //113
        static int[,] MW94 = new int[,]
            {
                {888,50,0},{888,0,-70},{888,-50,0},
                {999,5,10},{888,0,45},
                {888,30,0},{888,-15,-20},{888,15,-25},
                {888,0,10},{888,0,-10},{888,-10,3},
                {999,35,7}, {888,30,0},{999,-5,10},
                {888,-20,-20},{999,0,20},
                {888,20,-20},{999,5,40},{888,-30,0},
                {999,0,-10},{888,20,20},{999,0,-20},
                {888,-20,20},{999,30,10},{0,0,0}
            };

        //114
        static int[,] MW95 = new int[,]
            {
                {999,10,-70},{888,0,50},{888,40,0},{888,-20,-25},
                {888,20,-25},{888,0,10},{888,0,-10},{888,-10,0},
                {999,-10,70},{777,4,0},
                {999,30,0},{0,0,0}
            };

        //115
        static int[,] MW96 = new int[,]
            {
                {999,10,-75},{888,0,45},{888,40,0},{888,-20,-20},
                {888,20,-25},{888,0,10},{888,0,-10},{888,-10,0},
                {999,-30,55},{888,20,25},{888,20,-25},{888,-40,0},
                {999,50,20},{0,0,0}
            };

        //116
        static int[,] MW97 = new int[,]
            {
                {999,10,-75},{888,0,45},{888,40,0},
                {888,-15,-15},{888,15,-15},{888,-20,-20},{888,0,10},{888,0,-10},{888,10,0},
                {999,-10,75},{777,5,0},
                {999,30,0},{0,0,0}
            };

        //117
        static int[,] MW98 = new int[,]
            {
                {999,40,0},{888,-5,5},{888,-10,0},{888,-5,-5},{888,0,-5},{888,20,-10},
                {888,0,-5},
                {888,-5,-5},{888,-10,0},{888,-5,5},
                {999,-20,10},{888,60,0},{888,-15,5},{888,15,-5},{888,-15,-5},
                {999,-35,-60},
                {888,0,45},{888,40,0},{888,-20,-20},{888,20,-25},{888,-10,0},
                {888,10,0},{888,0,10},{999,10,65},{0,0,0}
            };

        //118
        static int[,] MW99 = new int[,]
            {
                {999,10,-75},{888,0,45},{888,40,0},
                {888,-15,-15},{888,15,-15},{888,-20,-20},{888,0,10},
                {888,0,-10},{888,10,0},
                {999,-10,80},
                {888,-20,-20},{888,40,0},{888,-20,20},
                {999,30,-5},{0,0,0}
            };

        //119
        static int[,] MW100 = new int[,]
            {
                {888,80,0},{888,-40,-30},{999,0,60},{888,40,-30},
                {999,40,-20},{0,0,0}
            };

        //120
        static int[,] MW101 = new int[,]
            {
                {999,30,-5},{777,8 ,0},{999,-25,-25},{777 ,8 ,0},{999 ,50 ,0},
                {777 ,8 ,0},{999 ,-25 ,-25},{777,8 ,0},{999 ,0 ,25},{777,8 ,0},
                {0 ,0 ,0}
            };

        //121
        static int[,] MW102 = new int[,]
            {
                {999,20,-5},{777,6 ,0},{999,20,0},{777 ,6 ,0},
                {999,0,-15},{777,6 ,0},{999 ,-20 ,0},{777 ,6 ,0},{999 ,0,-15},{777,6 ,0},
                {999,20,0},{777,6 ,0},{0,0,0} 
            };

        //122
        static int[,] MW103 = new int[,]
            {
                {999, 30 ,0},
                {888,-30,-50},{888,60,0},
                {888,-30,50},
                {999,-30,0},{0,0,0}
            };
        //123
        static int[,] MW104 = new int[,]
            {
                {999,30,0},{888,-30,-40},{888,60,0},{888,-30,40},{999,-2,-4},
                {888,5,0},{999,3,-4},{888,-12,0},{999,-3,-4},{888,18,0},
                {999,3,-4},{888,-24,0},{999,-3,-4},{888,30,0},{999,3,-4},
                {888,-36,0},{999,-3,-4},{888,42,0},{999,3,-4},{888,-48,0},
                {999,-3,-4},{888,54,0},{999,3,-4},{888,-60,0},
                {999,0,-40},{0,0,0} 
            };
        //124
        static int[,] MW105 = new int[,]
            { 
                {999,50,0},
                {888,-50,0},{888,0,-50},{888,50,0},{888,0,50},
                {999,-50,0},{0,0,0} 
            };

        //125
        static int[,] MW106 = new int[,]
            {
                {999,50,0},
                {888,-50,0},{888,0,-50},{888,50,0},{888,0,50},
                {999,0,-4},
                {888,-50,0},
                {999,0,-4},
                {888,50,0},
                {999,0,-4},
                {888,-50,0},
                {999,0,-4},
                {888,50,0},
                {999,0,-4},
                {888,-50,0},
                {999,0,-4},
                {888,50,0},
                {999,0,-4},
                {888,-50,0},
                {999,0,-4},
                {888,50,0},
                {999,0,-4},
                {888,-50,0},
                {999,0,-4},
                {888,50,0},
                {999,0,-4},
                {888,-50,0},
                {999,0,-4},
                {888,50,0},
                {999,0,-4},
                {888,-50,0},
                {999,0,48},
                {0,0,0}
            };
        #endregion 绘制气象

        /// <summary>
        /// Hit box written by every painter and read by Selected. Its units follow the painter:
        /// drawing coordinates after MemTY for map-anchored marks and text, and the stored
        /// position's units for DrawTextByScr.
        /// </summary>
        private System.Drawing.RectangleF rectf;

        /// <summary>
        /// Starts unselected with scale 0.4. It also clears the shared GlobalRes.bSelConOk flag,
        /// which Selected uses so that a symbol can become selected only while no other symbol has
        /// set it; creating a symbol therefore re-opens selection for all symbols.
        /// </summary>
        public C_SurfacePlotSymbol()
            :
            base()
        {
            rectf = new RectangleF();
            this.selected = false;
            GlobalRes.bSelConOk = false;
            this.scale = 0.4f;
        }

        /// <summary>
        /// In this class the top-most pass always paints in screen-anchored text mode, so data must
        /// hold a TextSymbol.
        /// </summary>
        public virtual void DrawTopMost(GLGraphics scrCanvas)
        {
            DrawTextByScr(scrCanvas);
        }

        #region 绘制string

        System.Drawing.Rectangle rect = new System.Drawing.Rectangle();
        /// <summary>
        /// Paints a TextSymbol whose stored position is passed through RevScrTY and then MemTY
        /// before the drag offset is added. Unrotated text is centred on the point; rotated text
        /// starts at it. There is no shadow pass, and the hit box is kept in the units of the
        /// stored position.
        /// </summary>
        public void DrawTextByScr(GLGraphics scrGraphics)
        {
            TextSymbol symbol = this.data as TextSymbol;
            float cx, cy;
            float x, y;

            // rt is the measured text size. Wherever it offsets drawing coordinates, it is divided
            // by ScalefX.
            System.Drawing.Rectangle rt = scrGraphics.MeasureString(symbol.text, symbol.font);
            map.RevScrTY(symbol.postion.X, symbol.postion.Y, out x, out y);
            map.MemTY(x, y, out cx, out cy);

            if (symbol.angle == 0)
            {

                // Centring for unrotated text subtracts half the width from cx and half the height
                // plus 4 from cy, both divided by ScalefX. The halves use integer division, so odd
                // sizes round down. Example: a 40 by 16 text at ScalefX 2 subtracts 10 and 6.
                cx = cx + this.deltaX - rt.Width / 2 / map.ScalefX;
                cy = cy + this.deltaY - (rt.Height / 2 + 4) / map.ScalefX;
            }
            else
            {
                cx = cx + this.deltaX;
                cy = cy + this.deltaY;
            }

            // Cuts both coordinates to two decimals by truncation toward zero: 12.3456 becomes
            // 12.34 and -12.3456 becomes -12.34.
            cx = (int)(cx * 100) / 100f;
            cy = (int)(cy * 100) / 100f;


            // The symbol's own colour is used unless it is selected. This method has no off-memory
            // magenta override.
            Color col = symbol.color;
            if (this.selected)
                col = Color.Green;


            // Rotated text goes through the overload that takes a brush, a point and the angle.
            if (symbol.angle == 0)
            {
                scrGraphics.DrawString(
                    symbol.text,				//文本内容
                    symbol.font,				    //文本字形
                    col,						//颜色
                    cx,
                    cy);
            }
            else
            {
                scrGraphics.DrawString(symbol.text, symbol.font, new SolidBrushs(col), new PointF(cx, cy), symbol.angle);
            }
            // The hit box is built from the stored position, not the drawn point. It starts a
            // quarter of the text size left and up and spans the full size, e.g. a 40 by 16 text
            // at (100, 50) gives (90, 46, 40, 16). Selected compares it with the raw pointer x and
            // y.
            this.rectf = new RectangleF(symbol.postion.X - rt.Width / 4, symbol.postion.Y - rt.Height / 4, rt.Width, rt.Height);

        }

        /// <summary>
        /// Paints a map-anchored TextSymbol at the MemTY-converted position plus the drag offset.
        /// The single letters G, D, N and L are drawn by ShowLetters at that point, sized from the
        /// font; any other text is centred when unrotated and drawn as a string. When onMem is
        /// false the colour is forced to magenta, overriding the selection green.
        /// </summary>
        public void DrawText(GLGraphics g, bool onMem)
        {
            TextSymbol symbol = this.data as TextSymbol;
            float cx, cy;
            Color col = symbol.color;
            // rx, ry keep the uncentred point for the letter path and the box, while cx, cy are
            // adjusted below for string drawing.
            map.MemTY(symbol.postion.X * 1f, symbol.postion.Y * 1f, out cx, out cy);
            float rx, ry, mx, my;
            Rectangle rt = g.MeasureString(symbol.text, symbol.font);
            if (this.selected)
                col = Color.Green;
            rx = cx + this.deltaX;
            ry = cy + this.deltaY;

            mx = rx;
            my = ry;
            if (!onMem)
            {
                col = Color.FromArgb(170, 10, 170);
            }
            if (symbol.angle == 0)
            {
                cx = cx + this.deltaX - rt.Width / 2 / map.ScalefX;
                cy = cy + this.deltaY - (rt.Height / 2 + 4) / map.ScalefX;
            }
            else
            {
                cx = cx + this.deltaX;
                cy = cy + this.deltaY;
            }
            #region
            float width, height;
            if (symbol.text == "G" || symbol.text == "D" ||
                symbol.text == "N" || symbol.text == "L")
            {
                // The letter scale factors are font Size/16 across and Size/20 up, so a 32-point
                // font gives 2 and 1.6.
                width = symbol.font.Size / 16f;
                height = symbol.font.Size / 20f;
                g.ShowLetters(symbol.text, rx, ry, width, height, col, col);
            }
            else
            {
                // For strings, the box is placed from the drawing origin cx, cy instead of the
                // point, so it follows the centred text.
                mx = cx;
                my = cy;
                if (symbol.angle == 0)
                {
                    g.DrawString(symbol.text, symbol.font, col, cx, cy);
                }
                else
                {
                    g.DrawString(symbol.text, symbol.font, new SolidBrushs(col), new PointF(cx, cy), symbol.angle);
                }
            }
            #endregion

            // width and height are half the measured size in drawing units. The box spans twice
            // that, the full measured size, and starts half of it before mx, my. Example: rt 40 by
            // 16 at ScalefX 1 gives a 40 by 16 box starting at (mx - 10, my - 4).
            width = rt.Width / (2.0f * map.ScalefX);
            height = rt.Height / (2.0f * map.ScalefX);
            this.rectf = new RectangleF(mx - width / 2, my - height / 2, width * 2, height * 2);
        }
        #endregion

        /// <summary>
        /// Painting entry point. ZhuShi text goes to DrawText or DrawTextByScr depending on
        /// byScreenFrame, and the four front-letter IDs always go to DrawText. Every other ID gets
        /// a new pen and is passed to DrawWuFeng, DrawXuanZhuanFeng, DrawWindOnMap or DrawWeather.
        /// WuFeng and XuanZhuanFeng are tested first, so they take precedence over the substring
        /// test for "Feng".
        /// </summary>
        public override void Draw(GLGraphics g, bool onMem)
        {
            // The direct cast throws InvalidCastException if dataProperty holds another type. Null
            // is accepted and selects the default colour and width below.
            LineSimpleProp property = (LineSimpleProp)this.dataProperty;
            TextSymbol textsymbol;
            #region
            if (GlobalMicapsID == MicapsCommonStrs.Symbol.ZhuShi)
            {
                textsymbol = this.data as TextSymbol;
                if (!textsymbol.byScreenFrame)
                {
                    DrawText(g, onMem);
                }
                else
                {
                    DrawTextByScr(g);
                }
            }
            else if (GlobalMicapsID == MicapsCommonStrs.Symbol.ForwardSideA || GlobalMicapsID == MicapsCommonStrs.Symbol.ForwardSideB || GlobalMicapsID == MicapsCommonStrs.Symbol.ForwardSideC || GlobalMicapsID == MicapsCommonStrs.Symbol.ForwardSideD)
            {
                DrawText(g, onMem);
            }
            else
            {
                // Pen colour priority: the property colour or the default light blue, then Green
                // when selected, then magenta when onMem is false. Painters may still replace it.
                Pen pen = new Pen(Color.FromArgb(92, 170, 232));
                if (property != null)
                {
                    pen.Color = property.linecolor;
                    pen.Width = property.linewidth;
                }
                else
                {
                    pen.Color = Color.FromArgb(92, 170, 232);
                    pen.Width = 2;
                }
                if (this.selected)
                {
                    pen.Color = Color.Green;
                }
                if (!onMem)
                {
                    pen.Color = Color.FromArgb(170, 10, 170);
                }
                if ((GlobalMicapsID == MicapsCommonStrs.Symbol.WuFeng))
                {
                    this.DrawWuFeng(g, pen, onMem);
                }
                else if (GlobalMicapsID == MicapsCommonStrs.Symbol.XuanZhuanFeng)
                {
                    DrawXuanZhuanFeng(g, pen, onMem);
                }
                else if (GlobalMicapsID.Contains("Feng") && !GlobalMicapsID.Contains("TaiFeng"))
                {
                    // Any ID containing "Feng" but not "TaiFeng" that was not matched above is
                    // drawn as a wind mark, so its data must be a PointF[] with two entries.
                    this.DrawWindOnMap(g, pen, onMem);

                }
                else
                {
                    this.DrawWeather(g, pen, onMem);
                }
                // The pen is created per call and disposed here, so painters must not keep a
                // reference to it.
                pen.Dispose();
            }
            #endregion
        }

        #region 绘制编辑风向风速
        /// <summary>
        /// Draws a four-point polyline near the point, with a black shadow pass first. At ScalefX 1
        /// the points are (x-3, y-10), (x-3, y+5), (x+3, y+5) and (x+3, y-2). The hit box is a
        /// square of side 36·scale/ScalefX centred on the point, 14.4 at the default scale 0.4.
        /// </summary>
        public void DrawWuFeng(GLGraphics g, Pen pen, bool onMem)
        {
            float x, y;
            PointF[] po = this.data as PointF[];
            map.MemTY(po[0].X, po[0].Y, out x, out y);
            x = x + this.deltaX;
            y = y + this.deltaY;

            float row = 3 / map.ScalefX;
            float col = -5 / map.ScalefX;
            PointF[] points = new PointF[]{
                new PointF(x - row, y + col*2),
                new PointF(x - row, y - col),
                new PointF(x + row, y - col),
                new PointF(x + row, y - 2/map.ScalefX)
            };
            OPENGL.gl.PushMatrix();
            OPENGL.gl.Translatef(2.8f / (2 * map.ScalefX), -2.7f / (2 * map.ScalefX), 0);
            g.DrawLines(Color.Black, points, pen.Width);
            OPENGL.gl.PopMatrix();
            g.DrawLines(pen.Color, points, pen.Width);
            float width = 18 * this.scale / map.ScalefX;
            this.rectf = new RectangleF(x - width, y - width, 2 * width, width * 2);
        }
        #endregion

        #region 绘制编辑旋转风
        /// <summary>
        /// Draws two wind marks of value 20 on opposite sides of the point, each with a black
        /// shadow pass. At ScalefX 1 one sits at (x-8, y-12) turned 0 degrees and the other at
        /// (x+8, y+12) turned 180. The hit box is a square of side 56·scale/ScalefX centred on the
        /// point, 22.4 at scale 0.4.
        /// </summary>
        public void DrawXuanZhuanFeng(GLGraphics g, Pen pen, bool onMem)
        {
            float x, y;
            PointF[] po = this.data as PointF[];
            map.MemTY(po[0].X, po[0].Y, out x, out y);
            x = x + this.deltaX;
            y = y + this.deltaY;

            float row = 8 / map.ScalefX;
            float col = 12 / map.ScalefX;

            OPENGL.gl.PushMatrix();
            OPENGL.gl.Translatef(2.8f / (2 * map.ScalefX), -2.7f / (2 * map.ScalefX), 0);
            g.ShowWind(20, x - row, y - col, 1f, 1f, Color.Black, 0f, true, 2);
            g.ShowWind(20, x + row, y + col, 1f, 1f, Color.Black, 180f, true, 2);
            OPENGL.gl.PopMatrix();
            g.ShowWind(20, x - row, y - col, 1f, 1f, pen.Color, 0f, true, 2);
            g.ShowWind(20, x + row, y + col, 1f, 1f, pen.Color, 180f, true, 2);
            float width = 28 * this.scale / map.ScalefX;

            this.rectf = new RectangleF(x - width, y - width, 2 * width, width * 2);
        }
        #endregion

        #region 存储micaps14surfaceplot
        /// <summary>
        /// Writes one line for this symbol. The ID switch yields a numeric code and a type. Types 1
        /// to 10 write the position and a direction in radians; front letters write the text
        /// position; ZhuShi writes text in a short or long form chosen by state; every other ID,
        /// including WuFeng, XuanZhuanFeng and TaiFeng, writes p[0] with two zero fields. data must
        /// be a PointF[] for point IDs and a TextSymbol for text IDs, or the casts throw.
        /// </summary>
        public override void SaveMicaps14(StreamWriter sw, int state)
        {
            int id;
            int type = 0;
            #region
            switch (GlobalMicapsID)
            {
                case MicapsCommonStrs.Symbol.WuFeng: id = ID_MICAPS_WIND_00; type = 0; break;
                case MicapsCommonStrs.Symbol.FengXiangFengSu3: id = ID_MICAPS_WIND_03; type = 2; break;
                case MicapsCommonStrs.Symbol.FengXiangFengSu4: id = ID_MICAPS_WIND_04; type = 3; break;
                case MicapsCommonStrs.Symbol.FengXiangFengSu5: id = ID_MICAPS_WIND_05; type = 4; break;
                case MicapsCommonStrs.Symbol.FengXiangFengSu6: id = ID_MICAPS_WIND_06; type = 5; break;
                case MicapsCommonStrs.Symbol.FengXiangFengSu7: id = ID_MICAPS_WIND_07; type = 6; break;
                case MicapsCommonStrs.Symbol.FengXiangFengSu8: id = ID_MICAPS_WIND_08; type = 7; break;
                case MicapsCommonStrs.Symbol.FengXiangFengSu9: id = ID_MICAPS_WIND_09; type = 8; break;
                case MicapsCommonStrs.Symbol.FengXiangFengSu10: id = ID_MICAPS_WIND_10; type = 9; break;
                case MicapsCommonStrs.Symbol.FengXiangFengSu11: id = ID_MICAPS_WIND_11; type = 10; break;
                // FengXiangFengSu12 and FengXiangFengSuNum share type 10 with FengXiangFengSu11.
                // Type only chooses the output path, so these differ in the file by code, plus the
                // extra value for Num.
                case MicapsCommonStrs.Symbol.FengXiangFengSu12: id = ID_MICAPS_WIND_12; type = 10; break;
                case MicapsCommonStrs.Symbol.FengXiangFengSuNum: id = ID_MICAPS_WIND_NUM; type = 10; break;
                case MicapsCommonStrs.Symbol.XuanZhuanFeng: id = ID_MICAPS_XUANZHUANFEN; type = 11; break;
                case MicapsCommonStrs.Symbol.TaiFeng: id = ID_MICAPS_TAIFEN; type = 12; break;
                case MicapsCommonStrs.Symbol.XiaoYu: id = ID_MICAPS_XIAOYU; break;
                case MicapsCommonStrs.Symbol.ZhongYu: id = ID_MICAPS_ZHONGYU; break;
                case MicapsCommonStrs.Symbol.DaYu: id = ID_MICAPS_DAYU; break;
                case MicapsCommonStrs.Symbol.BaoYu: id = ID_MICAPS_BAOYU; break;
                case MicapsCommonStrs.Symbol.DaBaoYu: id = ID_MICAPS_DABAOYU; break;
                case MicapsCommonStrs.Symbol.TeDaBaoYu: id = ID_MICAPS_TEDABAOYU; break;
                case MicapsCommonStrs.Symbol.ZhenYu: id = ID_MICAPS_ZHENGYU; break;
                case MicapsCommonStrs.Symbol.QingDongYu: id = ID_MICAPS_QINGDONGYU; break;
                case MicapsCommonStrs.Symbol.DongYu: id = ID_MICAPS_DONGYU; break;
                case MicapsCommonStrs.Symbol.YuXue: id = ID_MICAPS_YUJIAXUE; break;
                case MicapsCommonStrs.Symbol.XiaoXue: id = ID_MICAPS_XIAOXUE; break;
                case MicapsCommonStrs.Symbol.ZhongXue: id = ID_MICAPS_ZHONGXUE; break;
                case MicapsCommonStrs.Symbol.DaXue: id = ID_MICAPS_DAXUE; break;
                case MicapsCommonStrs.Symbol.BaoXue: id = ID_MICAPS_BAOXUE; break;
                case MicapsCommonStrs.Symbol.ZhenXue: id = ID_MICAPS_ZHENGXUE; break;
                case MicapsCommonStrs.Symbol.FuChen: id = ID_MICAPS_FUCHEN; break;
                case MicapsCommonStrs.Symbol.YangSha: id = ID_MICAPS_YANGSHA; break;
                case MicapsCommonStrs.Symbol.QiangShaBao: id = ID_MICAPS_QINGSHABAO; break;
                case MicapsCommonStrs.Symbol.ShaBao: id = ID_MICAPS_SHABAO; break;
                case MicapsCommonStrs.Symbol.QingTian: id = ID_MICAPS_QINGTIAN; break;
                case MicapsCommonStrs.Symbol.DuoYun: id = ID_MICAPS_DUOYUN; break;
                case MicapsCommonStrs.Symbol.YingTian: id = ID_MICAPS_YINGTIAN; break;
                case MicapsCommonStrs.Symbol.QingWu: id = ID_MICAPS_QINGWU; break;
                case MicapsCommonStrs.Symbol.Wu: id = ID_MICAPS_WU; break;
                case MicapsCommonStrs.Symbol.LeiBao: id = ID_MICAPS_LEIBAO; break;
                case MicapsCommonStrs.Symbol.BingBao: id = ID_MICAPS_BINBAO; break;
                case MicapsCommonStrs.Symbol.ShuangDong: id = ID_MICAPS_SHUANGDONG; break;
                case MicapsCommonStrs.Symbol.Yan: id = ID_MICAPS_YAN; break;
                case MicapsCommonStrs.Symbol.Mai: id = ID_MICAPS_MAI; break;
                // Later tests overwrite earlier ones: kind 1 to 6 gives 151 to 156, and any other
                // kind keeps 150.
                case MicapsCommonStrs.Symbol.PointSign: id = ID_MICAPS_POINTSIGN;
                    if (this.kind == 1)
                        id = ID_MICAPS_POINTSIGN1;
                    if (this.kind == 2)
                        id = ID_MICAPS_POINTSIGN2;
                    if (this.kind == 3)
                        id = ID_MICAPS_POINTSIGN3;
                    if (this.kind == 4)
                        id = ID_MICAPS_POINTSIGN4;
                    if (this.kind == 5)
                        id = ID_MICAPS_POINTSIGN5;
                    if (this.kind == 6)
                        id = ID_MICAPS_POINTSIGN6;
                    break;
                case MicapsCommonStrs.Symbol.ZhuShi: id = ID_MICAPS_STRING; break;
                case MicapsCommonStrs.Symbol.ForwardSideA: id = ID_MICAPS_G; break;
                case MicapsCommonStrs.Symbol.ForwardSideB: id = ID_MICAPS_D; break;
                case MicapsCommonStrs.Symbol.ForwardSideC: id = ID_MICAPS_N; break;
                case MicapsCommonStrs.Symbol.ForwardSideD: id = ID_MICAPS_L; break;
                // Unknown IDs are saved as code 0 through the generic point path, so their data
                // must still be a PointF[].
                default: id = 0; type = 0; break;
            }
            #endregion

            if ((type >= 1 && type <= 10))
            {
                PointF[] p = (PointF[])data;
                // The direction is written as (270 - p[1].X) degrees converted to radians, with π
                // taken as 3.1416. Example: p[1].X = 90 gives 3.1416, and p[1].X = 270 gives 0.
                float angle = (270 - p[1].X) * 3.1416f / 180.0f;
                // Only FengXiangFengSuNum writes p[1].Y in the fourth field; the other wind IDs
                // write 0 there.
                if (this.GlobalMicapsID != MicapsCommonStrs.Symbol.FengXiangFengSuNum)

                    sw.WriteLine("{0}  {1}  {2}   0   {3} ", id, p[0].X, p[0].Y, angle);
                else
                    sw.WriteLine("{0}  {1}  {2}   {3}   {4} ", id, p[0].X, p[0].Y, p[1].Y, angle);
            }
            else
            {
                // Front letters save their TextSymbol position with two zero fields. Font, colour
                // and text are not written.
                if (id == ID_MICAPS_G || id == ID_MICAPS_D || id == ID_MICAPS_N || id == ID_MICAPS_L)
                {
                    TextSymbol symbol = (TextSymbol)data;
                    sw.WriteLine("{0}  {1}  {2}   0   0 ", id, symbol.postion.X, symbol.postion.Y);
                }
                else if (id == ID_MICAPS_STRING)
                {
                    TextSymbol symbol = (TextSymbol)data;
                    byte[] b;
                    // Text is turned into bytes with Encoding.Default. The byte count b.Length can
                    // exceed the character count when characters take more than one byte, and the
                    // long form writes that byte count.
                    b = System.Text.Encoding.Default.GetBytes(symbol.text);
                    int length = b.Length, i;
                    int ks;
                    // Each byte equal to ID_MICAPS_LEIBAO (32, the ASCII space) is replaced with
                    // 0x01, the value of Blank_Change_Char. The short-form text then has no space
                    // bytes inside a line whose fields are separated by spaces.
                    for (i = 0; i < length; i++)
                    {
                        if (b[i] == ID_MICAPS_LEIBAO)
                        {
                            b[i] = 0x01;
                        }
                    }
                    string text = System.Text.Encoding.Default.GetString(b);
                    float x, y;
                    // The RevScrTY result is used only by the short form for screen-anchored text;
                    // the long form writes the stored position unchanged.
                    map.RevScrTY(symbol.postion.X, symbol.postion.Y, out x, out y);
                    // State 0 writes the short form: code, position, the flag 1 and the converted
                    // text. Any other state writes the long form: text byte count, text, angle,
                    // font-name byte count, name, size, style bits and ARGB colour.
                    if (state == 0)
                    {
                        if (symbol.byScreenFrame)
                            sw.WriteLine("{0}  {1}  {2}   1   {3} ", id, x, y, text);
                        else
                            sw.WriteLine("{0}  {1}  {2}   1   {3} ", id, symbol.postion.X, symbol.postion.Y, text);
                    }
                    else
                    {
                        // ks sums the style bits described by the fontBold to fontStrikeout
                        // constants, e.g. italic plus strikeout gives 10.
                        ks = 0;
                        if (symbol.font.Bold)
                            ks = ks + 1;

                        if (symbol.font.Italic)
                            ks = ks + 2;

                        if (symbol.font.Underline)
                            ks = ks + 4;

                        if (symbol.font.Strikeout)
                            ks = ks + 8;
                        byte[] f = Encoding.Default.GetBytes(symbol.font.Name);
                        length = f.Length;
                        // Screen-anchored text is saved with code id + 1 (49,
                        // ID_MICAPS_STRINGLock), which distinguishes it in the file from
                        // map-anchored text saved as 48.
                        if (symbol.byScreenFrame)
                            sw.WriteLine("{0}  {1}  {2}   0   {3}  {4}  {5}   {6}  {7}  {8}   {9}     {10}  {11}  {12} {13}",
                        id + 1, symbol.postion.X, symbol.postion.Y,
                        b.Length, symbol.text, symbol.angle,
                        length, symbol.font.Name, symbol.font.Size,
                        ks, symbol.color.A, symbol.color.R, symbol.color.G, symbol.color.B);
                        else
                            sw.WriteLine("{0}  {1}  {2}   0   {3}  {4}  {5}   {6}  {7}  {8}   {9}     {10}  {11}  {12} {13}",
                      id, symbol.postion.X, symbol.postion.Y,
                      b.Length, symbol.text, symbol.angle,
                      length, symbol.font.Name, symbol.font.Size,
                      ks, symbol.color.A, symbol.color.R, symbol.color.G, symbol.color.B);

                    }
                }
                else
                {
                    // Generic point marks write only the first position. Any further entries in
                    // the array, such as wind data, are not written on this path.
                    PointF[] p = (PointF[])data;
                    sw.WriteLine("{0}  {1}  {2}   0   0 ", id, p[0].X, p[0].Y);
                }
            }
        }
        #endregion

        /// <summary>
        /// Appends a Geometry element for this symbol to an existing XML document. It repeats
        /// SaveMicaps14's ID switch, writes the code, a style block with empty colour, width and
        /// size plus the angle, and one coordinates text holding every non-empty point of the
        /// symbol.
        /// </summary>
        public void SaveXmlMicaps14(System.Xml.XmlDocument xmlDoc, int state)
        {

            #region
            int id;
            int type = 0;
            // Same mapping as SaveMicaps14. Here type only decides whether an angle is computed,
            // and id goes into the Code element.
            switch (GlobalMicapsID)
            {
                case MicapsCommonStrs.Symbol.WuFeng: id = ID_MICAPS_WIND_00; type = 0; break;
                case MicapsCommonStrs.Symbol.FengXiangFengSu3: id = ID_MICAPS_WIND_03; type = 2; break;
                case MicapsCommonStrs.Symbol.FengXiangFengSu4: id = ID_MICAPS_WIND_04; type = 3; break;
                case MicapsCommonStrs.Symbol.FengXiangFengSu5: id = ID_MICAPS_WIND_05; type = 4; break;
                case MicapsCommonStrs.Symbol.FengXiangFengSu6: id = ID_MICAPS_WIND_06; type = 5; break;
                case MicapsCommonStrs.Symbol.FengXiangFengSu7: id = ID_MICAPS_WIND_07; type = 6; break;
                case MicapsCommonStrs.Symbol.FengXiangFengSu8: id = ID_MICAPS_WIND_08; type = 7; break;
                case MicapsCommonStrs.Symbol.FengXiangFengSu9: id = ID_MICAPS_WIND_09; type = 8; break;
                case MicapsCommonStrs.Symbol.FengXiangFengSu10: id = ID_MICAPS_WIND_10; type = 9; break;
                case MicapsCommonStrs.Symbol.FengXiangFengSu11: id = ID_MICAPS_WIND_11; type = 10; break;
                case MicapsCommonStrs.Symbol.FengXiangFengSu12: id = ID_MICAPS_WIND_12; type = 10; break;
                case MicapsCommonStrs.Symbol.FengXiangFengSuNum: id = ID_MICAPS_WIND_NUM; type = 10; break;
                case MicapsCommonStrs.Symbol.XuanZhuanFeng: id = ID_MICAPS_XUANZHUANFEN; type = 11; break;
                case MicapsCommonStrs.Symbol.TaiFeng: id = ID_MICAPS_TAIFEN; type = 12; break;
                case MicapsCommonStrs.Symbol.XiaoYu: id = ID_MICAPS_XIAOYU; break;
                case MicapsCommonStrs.Symbol.ZhongYu: id = ID_MICAPS_ZHONGYU; break;
                case MicapsCommonStrs.Symbol.DaYu: id = ID_MICAPS_DAYU; break;
                case MicapsCommonStrs.Symbol.BaoYu: id = ID_MICAPS_BAOYU; break;
                case MicapsCommonStrs.Symbol.DaBaoYu: id = ID_MICAPS_DABAOYU; break;
                case MicapsCommonStrs.Symbol.TeDaBaoYu: id = ID_MICAPS_TEDABAOYU; break;
                case MicapsCommonStrs.Symbol.ZhenYu: id = ID_MICAPS_ZHENGYU; break;
                case MicapsCommonStrs.Symbol.QingDongYu: id = ID_MICAPS_QINGDONGYU; break;
                case MicapsCommonStrs.Symbol.DongYu: id = ID_MICAPS_DONGYU; break;
                case MicapsCommonStrs.Symbol.YuXue: id = ID_MICAPS_YUJIAXUE; break;
                case MicapsCommonStrs.Symbol.XiaoXue: id = ID_MICAPS_XIAOXUE; break;
                case MicapsCommonStrs.Symbol.ZhongXue: id = ID_MICAPS_ZHONGXUE; break;
                case MicapsCommonStrs.Symbol.DaXue: id = ID_MICAPS_DAXUE; break;
                case MicapsCommonStrs.Symbol.BaoXue: id = ID_MICAPS_BAOXUE; break;
                case MicapsCommonStrs.Symbol.ZhenXue: id = ID_MICAPS_ZHENGXUE; break;
                case MicapsCommonStrs.Symbol.FuChen: id = ID_MICAPS_FUCHEN; break;
                case MicapsCommonStrs.Symbol.YangSha: id = ID_MICAPS_YANGSHA; break;
                case MicapsCommonStrs.Symbol.QiangShaBao: id = ID_MICAPS_QINGSHABAO; break;
                case MicapsCommonStrs.Symbol.ShaBao: id = ID_MICAPS_SHABAO; break;
                case MicapsCommonStrs.Symbol.QingTian: id = ID_MICAPS_QINGTIAN; break;
                case MicapsCommonStrs.Symbol.DuoYun: id = ID_MICAPS_DUOYUN; break;
                case MicapsCommonStrs.Symbol.YingTian: id = ID_MICAPS_YINGTIAN; break;
                case MicapsCommonStrs.Symbol.QingWu: id = ID_MICAPS_QINGWU; break;
                case MicapsCommonStrs.Symbol.Wu: id = ID_MICAPS_WU; break;
                case MicapsCommonStrs.Symbol.LeiBao: id = ID_MICAPS_LEIBAO; break;
                case MicapsCommonStrs.Symbol.BingBao: id = ID_MICAPS_BINBAO; break;
                case MicapsCommonStrs.Symbol.ShuangDong: id = ID_MICAPS_SHUANGDONG; break;
                case MicapsCommonStrs.Symbol.Yan: id = ID_MICAPS_YAN; break;
                case MicapsCommonStrs.Symbol.Mai: id = ID_MICAPS_MAI; break;
                case MicapsCommonStrs.Symbol.PointSign: id = ID_MICAPS_POINTSIGN;
                    if (this.kind == 1)
                        id = ID_MICAPS_POINTSIGN1;
                    if (this.kind == 2)
                        id = ID_MICAPS_POINTSIGN2;
                    if (this.kind == 3)
                        id = ID_MICAPS_POINTSIGN3;
                    if (this.kind == 4)
                        id = ID_MICAPS_POINTSIGN4;
                    if (this.kind == 5)
                        id = ID_MICAPS_POINTSIGN5;
                    if (this.kind == 6)
                        id = ID_MICAPS_POINTSIGN6;
                    break;
                case MicapsCommonStrs.Symbol.ZhuShi: id = ID_MICAPS_STRING; break;
                case MicapsCommonStrs.Symbol.ForwardSideA: id = ID_MICAPS_G; break;
                case MicapsCommonStrs.Symbol.ForwardSideB: id = ID_MICAPS_D; break;
                case MicapsCommonStrs.Symbol.ForwardSideC: id = ID_MICAPS_N; break;
                case MicapsCommonStrs.Symbol.ForwardSideD: id = ID_MICAPS_L; break;
                default: id = 0; type = 0; break;
            }
            #endregion

            // The angle stays 0 unless the type is 1 to 10, using the same formula as
            // SaveMicaps14: (270 - p[1].X) degrees in radians.
            float angle = 0;
            if ((type >= 1 && type <= 10))
            {
                PointF[] p = (PointF[])data;
                angle = (270 - p[1].X) * 3.1416f / 180.0f;
            }
            // The index access assumes a fixed layout: the document's first child node must have
            // at least two children, the second holding a SYMBOLS element. Otherwise
            // SelectSingleNode returns null and AppendChild throws NullReferenceException.
            System.Xml.XmlElement root = (System.Xml.XmlElement)xmlDoc.ChildNodes[0].ChildNodes[1];
            System.Xml.XmlElement symbols = (System.Xml.XmlElement)root.SelectSingleNode("SYMBOLS");
            // The Geometry element is attached to SYMBOLS before its children are created. The
            // appends that follow only fix the child order: Code, Style, then Point.
            System.Xml.XmlElement element = xmlDoc.CreateElement("", "Geometry", "");
            element.SetAttribute("id", "");
            element.SetAttribute("type", "");
            // The time attribute is DateTime.Now formatted with the current culture, so its text
            // depends on the machine's settings.
            element.SetAttribute("time", DateTime.Now.ToString());
            symbols.AppendChild(element);
            System.Xml.XmlElement child = xmlDoc.CreateElement("", "Code", "");
            child.InnerText = id.ToString();
            element.AppendChild(child);
            System.Xml.XmlElement rainNode = xmlDoc.CreateElement("", "Style", "");
            element.AppendChild(rainNode);
            System.Xml.XmlElement style = xmlDoc.CreateElement("", "PointStyle", "");
            rainNode.AppendChild(style);
            System.Xml.XmlElement color = xmlDoc.CreateElement("", "color", "");
            style.AppendChild(color);
            System.Xml.XmlElement width = xmlDoc.CreateElement("", "width", "");
            style.AppendChild(width);
            System.Xml.XmlElement size = xmlDoc.CreateElement("", "SymbolSize", "");
            style.AppendChild(size);
            // The element name is spelled Anlge as written, and readers must use that exact name.
            System.Xml.XmlElement anlge = xmlDoc.CreateElement("", "Anlge", "");
            anlge.InnerText = angle.ToString();
            style.AppendChild(anlge);
            System.Xml.XmlElement points = xmlDoc.CreateElement("", "Point", "");
            element.AppendChild(points);
            // Text symbols contribute their single position. Point symbols contribute the whole
            // array, so for wind IDs the second entry is written as well.
            PointF[] p1 = data is TextSymbol ? new PointF[] { ((TextSymbol)data).postion } : (PointF[])data;
            System.Xml.XmlElement point = xmlDoc.CreateElement("", "coordinates", "");
            int k;
            for (k = 0; k < p1.Length; k++)
            {
                // PointF.IsEmpty is true only when both X and Y are 0, so such entries are
                // skipped. Each kept entry appends "X,Y,0 " and a CRLF to the same text node.
                if (!p1[k].IsEmpty)
                    point.InnerText = point.InnerText + p1[k].X.ToString() + "," + p1[k].Y.ToString() + ",0 \r\n";
            }
            points.AppendChild(point);

        }

        #region 绘制气象部分
        public override void SaveXml(System.IO.StreamWriter sw)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Hit-tests the pointer and updates the selection. It returns true when this symbol is
        /// selected after a hit, or when a miss has just deselected it, and false otherwise.
        /// Map-anchored marks compare MemTY(lon, lat) with rectf; screen-anchored and rotated text
        /// use x and y. rectf comes from the last draw, so the symbol must have been drawn at its
        /// current position first.
        /// </summary>
        public override bool Selected(GLGraphics canvas, float lon, float lat, float x, float y)
        {

            switch (GlobalMicapsID)
            {
                #region 文字处理 文字框选
                case MicapsCommonStrs.Symbol.ForwardSideA:
                case MicapsCommonStrs.Symbol.ForwardSideB:
                case MicapsCommonStrs.Symbol.ForwardSideC:
                case MicapsCommonStrs.Symbol.ForwardSideD:
                case MicapsCommonStrs.Symbol.ZhuShi:
                    #endregion
                    #region 文字处理 文字框选
                    TextSymbol symbol = this.data as TextSymbol;
                    float cx, cy;
                    // Map-anchored text: the unrotated case uses the box test, and the rotated
                    // case uses a segment test in screen pixels.
                    if (!symbol.byScreenFrame)
                    {
                        {
                            if (symbol.angle == 0)
                            {
                                // lon and lat are put through MemTY so they share units with the
                                // rectf that DrawText stored.
                                map.MemTY(lon, lat, out cx, out cy);
                                if (this.rectf.Contains(cx, cy) || this.selectedLock)
                                {
                                    // Selection protocol used by every branch: on a hit, or when
                                    // selectedLock is set, an unselected symbol becomes selected
                                    // only if no other symbol has set GlobalRes.bSelConOk, and is
                                    // then repainted.
                                    if (!this.selected)
                                    {
                                        if (GlobalRes.bSelConOk)
                                            this.selected = false;
                                        else
                                            this.selected = true;
                                        // IndividualViewCard chooses between asking the view to
                                        // repaint everything and redrawing only this symbol onto
                                        // the given canvas, then flushing it.
                                        if (!GlobalRes.IndividualViewCard)
                                        {
                                            map.ViewWidget.RefreshPainter();
                                        }
                                        else
                                        {
                                            this.Draw(canvas, true);
                                            canvas.Flush();
                                        }
                                    }
                                    // The flag is set after the repaint, and only when this symbol
                                    // ended up selected, so a symbol refused because of the flag
                                    // leaves the flag as it was.
                                    if (selected)
                                        GlobalRes.bSelConOk = true;
                                    return this.selected;
                                }
                                else if (this.selected)
                                {
                                    // A miss on a selected symbol deselects it, clears the shared
                                    // flag so others can be selected, repaints, and also returns
                                    // true.
                                    this.selected = false;
                                    GlobalRes.bSelConOk = false;
                                    if (!GlobalRes.IndividualViewCard)
                                    {
                                        map.ViewWidget.RefreshPainter();
                                    }
                                    else
                                    {
                                        this.Draw(canvas, true);
                                        canvas.Flush();
                                    }
                                    return true;
                                }

                            }
                            else
                            {
                                // Rotated map text is tested in screen pixels. The stored position
                                // is converted with ScrTY and shifted by the view's blank margins
                                // so it lines up with the pointer x and y.
                                float pixcx, pixcy;
                                map.ScrTY(symbol.postion.X, symbol.postion.Y, out pixcx, out pixcy);
                                pixcx = pixcx + map.ScrLeftBlank;
                                pixcy = pixcy + map.ScrTopBlank;
                                float px, py, rx, ry;
                                // px, py and rx, ry are the two ends of a segment of length
                                // rectf.Width through the anchor along the text angle, truncated
                                // to whole pixels. rx, ry then becomes the reference point.
                                // Example: angle 0 and width 40 at anchor (100, 50) give ends (80,
                                // 50) and (120, 50).
                                px = (int)(-this.rectf.Width * (float)Math.Cos(symbol.angle * Math.PI / 180.0f) / 2.0f + pixcx);
                                py = (int)(this.rectf.Width * (float)Math.Sin(symbol.angle * Math.PI / 180.0f) / 2.0f + pixcy);
                                rx = (int)(pixcx + this.rectf.Width * (float)Math.Cos(-symbol.angle * Math.PI / 180.0f) / 2.0f);
                                ry = (int)(pixcy + this.rectf.Width * (float)Math.Sin(-symbol.angle * Math.PI / 180.0f) / 2.0f);
                                pixcx = rx;
                                pixcy = ry;
                                // distance is half the perpendicular distance from the pointer to
                                // the line through both ends: the cross product divided by the
                                // segment length, then by 2. normal is the pointer's projection
                                // from rx, ry toward px, py. With the ends above, pointer (110,
                                // 56) gives distance 3 and normal 10.
                                float distance = (float)Math.Abs((((double)x - pixcx) * (py - pixcy) - ((double)y - pixcy) * (px - pixcx)) / Math.Sqrt((px - pixcx) * (px - pixcx) + (py - pixcy) * (py - pixcy)) / 2);
                                // A hit needs 0 < normal < rectf.Width and distance below a third
                                // of rectf.Height, which restricts it to a band along the rotated
                                // baseline.
                                float normal = (((float)x - pixcx) * (px - pixcx) + ((float)y - pixcy) * (py - pixcy)) / (float)Math.Sqrt((double)(px - pixcx) * (px - pixcx) + (py - pixcy) * (py - pixcy));
                                //#必须绘制
                                if ((normal) > 0 && (normal) < this.rectf.Width && (distance) < (this.rectf.Height / 3))
                                {
                                    // On a hit, this branch redraws only this symbol and flushes,
                                    // without consulting IndividualViewCard.
                                    if (!this.selected)
                                    {
                                        if (GlobalRes.bSelConOk)
                                            this.selected = false;
                                        else
                                            this.selected = true;
                                        this.Draw(canvas, true);
                                        canvas.Flush();
                                    }
                                    if (selected)
                                        GlobalRes.bSelConOk = true;
                                    return this.selected;

                                }
                                else if (this.selected)
                                {
                                    this.selected = false;
                                    GlobalRes.bSelConOk = false;
                                    if (!GlobalRes.IndividualViewCard)
                                    {
                                        map.ViewWidget.RefreshPainter();
                                    }
                                    else
                                    {
                                        this.Draw(canvas, true);
                                        canvas.Flush();
                                    }
                                    return true;

                                }
                            }
                        }
                    }
                    else
                    {
                        // Screen-anchored text is compared in the units DrawTextByScr used for
                        // rectf: the raw pointer x, y against the box built from the stored
                        // position.
                        if (symbol.angle == 0)
                        {
                            if (this.rectf.Contains(x, y) || this.selectedLock)
                            {
                                if (!this.selected)
                                {
                                    if (GlobalRes.bSelConOk)
                                        this.selected = false;
                                    else
                                        this.selected = true;
                                    if (!GlobalRes.IndividualViewCard)
                                    {
                                        map.ViewWidget.RefreshPainter();
                                    }
                                    else
                                    {
                                        this.Draw(canvas, true);
                                        canvas.Flush();
                                    }
                                }
                                if (selected)
                                    GlobalRes.bSelConOk = true;
                                return this.selected;
                            }
                            else if (this.selected)
                            {
                                this.selected = false;
                                GlobalRes.bSelConOk = false;
                                if (!GlobalRes.IndividualViewCard)
                                {
                                    map.ViewWidget.RefreshPainter();
                                }
                                else
                                {
                                    this.Draw(canvas, true);
                                    canvas.Flush();
                                }
                                return true;
                            }

                        }
                        else
                        {
                            // Rotated screen-anchored text uses the same segment test, with the
                            // stored position as the anchor and no conversion or margins.
                            cx = symbol.postion.X;
                            cy = symbol.postion.Y;
                            float px, py, rx, ry;
                            px = (int)(-this.rectf.Width * (float)Math.Cos(symbol.angle * Math.PI / 180.0f) / 2.0f + cx);
                            py = (int)(this.rectf.Width * (float)Math.Sin(symbol.angle * Math.PI / 180.0f) / 2.0f + cy);
                            rx = (int)(cx + this.rectf.Width * (float)Math.Cos(-symbol.angle * Math.PI / 180.0f) / 2.0f);
                            ry = (int)(cy + this.rectf.Width * (float)Math.Sin(-symbol.angle * Math.PI / 180.0f) / 2.0f);
                            cx = rx;
                            cy = ry;

                            canvas.Flush();
                            float distance = (float)Math.Abs((((double)x - cx) * (py - cy) - ((double)y - cy) * (px - cx)) / Math.Sqrt((px - cx) * (px - cx) + (py - cy) * (py - cy)) / 2);
                            float normal = (((float)x - cx) * (px - cx) + ((float)y - cy) * (py - cy)) / (float)Math.Sqrt((double)(px - cx) * (px - cx) + (py - cy) * (py - cy));
                            if ((normal) > 0 && (normal) < this.rectf.Width && (distance) < (this.rectf.Height / 3))
                            {
                                if (!this.selected)
                                {
                                    if (GlobalRes.bSelConOk)
                                        this.selected = false;
                                    else
                                        this.selected = true;
                                    if (!GlobalRes.IndividualViewCard)
                                    {
                                        map.ViewWidget.RefreshPainter();
                                    }
                                    else
                                    {
                                        this.Draw(canvas, true);
                                        canvas.Flush();
                                    }
                                }
                                if (selected)
                                    GlobalRes.bSelConOk = true;
                                return this.selected;

                            }
                            else if (this.selected)
                            {
                                this.selected = false;
                                GlobalRes.bSelConOk = false;
                                if (!GlobalRes.IndividualViewCard)
                                {
                                    map.ViewWidget.RefreshPainter();
                                }
                                else
                                {
                                    this.Draw(canvas, true);
                                    canvas.Flush();
                                }
                                return true;

                            }
                        }
                    }
                    #endregion
                    // A miss on an unselected text symbol ends up here and returns false.
                    break;
                #region 填图符号
                //填图符号
                case MicapsCommonStrs.Symbol.XiaoYu:
                case MicapsCommonStrs.Symbol.ZhongYu:
                case MicapsCommonStrs.Symbol.DaYu:
                case MicapsCommonStrs.Symbol.ZhenYu:
                case MicapsCommonStrs.Symbol.QingDongYu:
                case MicapsCommonStrs.Symbol.DongYu:
                case MicapsCommonStrs.Symbol.YuXue:
                case MicapsCommonStrs.Symbol.XiaoXue:
                case MicapsCommonStrs.Symbol.ZhongXue:
                case MicapsCommonStrs.Symbol.DaXue:
                case MicapsCommonStrs.Symbol.BaoXue:
                case MicapsCommonStrs.Symbol.ZhenXue:
                case MicapsCommonStrs.Symbol.FuChen:
                case MicapsCommonStrs.Symbol.YangSha:
                case MicapsCommonStrs.Symbol.QiangShaBao:
                case MicapsCommonStrs.Symbol.ShaBao:
                case MicapsCommonStrs.Symbol.QingTian:
                case MicapsCommonStrs.Symbol.DuoYun:
                case MicapsCommonStrs.Symbol.YingTian:
                case MicapsCommonStrs.Symbol.QingWu:
                case MicapsCommonStrs.Symbol.Wu:
                case MicapsCommonStrs.Symbol.LeiBao:
                case MicapsCommonStrs.Symbol.BingBao:
                case MicapsCommonStrs.Symbol.ShuangDong:
                case MicapsCommonStrs.Symbol.XuanZhuanFeng:
                case MicapsCommonStrs.Symbol.TaiFeng:
                case MicapsCommonStrs.Symbol.WuFeng:
                case MicapsCommonStrs.Symbol.FengXiangFengSu3:
                case MicapsCommonStrs.Symbol.FengXiangFengSu4:
                case MicapsCommonStrs.Symbol.FengXiangFengSu5:
                case MicapsCommonStrs.Symbol.FengXiangFengSu6:
                case MicapsCommonStrs.Symbol.FengXiangFengSu7:
                case MicapsCommonStrs.Symbol.FengXiangFengSu8:
                case MicapsCommonStrs.Symbol.FengXiangFengSu9:
                case MicapsCommonStrs.Symbol.FengXiangFengSu10:
                case MicapsCommonStrs.Symbol.FengXiangFengSu11:
                case MicapsCommonStrs.Symbol.FengXiangFengSu12:
                case MicapsCommonStrs.Symbol.FengXiangFengSuNum:
                case MicapsCommonStrs.Symbol.BaoYu:
                case MicapsCommonStrs.Symbol.DaBaoYu:
                case MicapsCommonStrs.Symbol.TeDaBaoYu:
                case MicapsCommonStrs.Symbol.PointSign:
                case MicapsCommonStrs.Symbol.Yan:
                case MicapsCommonStrs.Symbol.Mai:
                    #endregion

                    // Every point mark is tested the same way: lon, lat go through MemTY and must
                    // fall inside the rectf from the last draw, unless selectedLock forces a hit.
                    float cx1, cy1;
                    map.MemTY(lon, lat, out cx1, out cy1);
                    if (this.rectf.Contains(cx1, cy1) || this.selectedLock)
                    {
                        if (!this.selected)
                        {
                            if (GlobalRes.bSelConOk)
                                this.selected = false;
                            else
                                this.selected = true;
                            if (!GlobalRes.IndividualViewCard)
                            {
                                map.ViewWidget.RefreshPainter();
                            }
                            else
                            {
                                this.Draw(canvas, true);
                                canvas.Flush();
                            }
                        }
                        if (selected)
                            GlobalRes.bSelConOk = true;
                        return this.selected;
                    }
                    else if (this.selected)
                    {
                        this.selected = false;
                        GlobalRes.bSelConOk = false;
                        if (!GlobalRes.IndividualViewCard)
                        {
                            map.ViewWidget.RefreshPainter();
                        }
                        else
                        {
                            this.Draw(canvas, true);
                            canvas.Flush();
                        }
                        return true;
                    }
                    // A miss on an unselected point mark reaches the final return false.
                    break;
                default:
                    break;
            }
            // Reached for IDs not listed above and for misses on unselected symbols. The selection
            // state and the shared flag are left untouched.
            return false;

        }
        #endregion


    }
}
