/*
 * String ids for the interactive symbols, held as constants in the nested Symbol class; a symbol
 * keeps its id in GlobalMicapsID. Because they are const, each value is copied into every assembly
 * compiled against it, so changing one means rebuilding those callers as well.
 */
namespace renvofen.micaps3
{
    public class MicapsCommonStrs
    {
        //交互符号的GlobalMicapsID，与C_Interactive中的工具ID相同
        public class Symbol
        {
            /// <summary>
            /// Every id is the prefix RENVOFEN_MICAPS3_INTERACTIVE_ followed by a suffix, so a new
            /// id needs a suffix that no other entry uses.
            /// </summary>
            public const string WuFeng = "RENVOFEN_MICAPS3_INTERACTIVE_WuFeng";
            /// <summary>
            /// The ten FengXiangFengSu ids differ only in the number before Feng, 3 to 12, which
            /// matches the number in the field name.
            /// </summary>
            public const string FengXiangFengSu3 = "RENVOFEN_MICAPS3_INTERACTIVE_3Feng";
            public const string FengXiangFengSu4 = "RENVOFEN_MICAPS3_INTERACTIVE_4Feng";
            public const string FengXiangFengSu5 = "RENVOFEN_MICAPS3_INTERACTIVE_5Feng";
            public const string FengXiangFengSu6 = "RENVOFEN_MICAPS3_INTERACTIVE_6Feng";
            public const string FengXiangFengSu7 = "RENVOFEN_MICAPS3_INTERACTIVE_7Feng";
            public const string FengXiangFengSu8 = "RENVOFEN_MICAPS3_INTERACTIVE_8Feng";
            public const string FengXiangFengSu9 = "RENVOFEN_MICAPS3_INTERACTIVE_9Feng";
            public const string FengXiangFengSu10 = "RENVOFEN_MICAPS3_INTERACTIVE_10Feng";
            public const string FengXiangFengSu11 = "RENVOFEN_MICAPS3_INTERACTIVE_11Feng";
            public const string FengXiangFengSu12 = "RENVOFEN_MICAPS3_INTERACTIVE_12Feng";
            /// <summary>
            /// This one carries NUM in place of a number.
            /// </summary>
            public const string FengXiangFengSuNum = "RENVOFEN_MICAPS3_INTERACTIVE_NUMFeng";
            public const string XuanZhuanFeng = "RENVOFEN_MICAPS3_INTERACTIVE_XuanZhuanFeng";
            public const string TaiFeng = "RENVOFEN_MICAPS3_INTERACTIVE_TaiFeng";
            public const string XiaoYu = "RENVOFEN_MICAPS3_INTERACTIVE_XiaoYu";
            public const string ZhongYu = "RENVOFEN_MICAPS3_INTERACTIVE_ZhongYu";
            public const string DaYu = "RENVOFEN_MICAPS3_INTERACTIVE_DaYu";
            public const string BaoYu = "RENVOFEN_MICAPS3_INTERACTIVE_BaoYu";
            public const string DaBaoYu = "RENVOFEN_MICAPS3_INTERACTIVE_DaBaoYu";
            public const string TeDaBaoYu = "RENVOFEN_MICAPS3_INTERACTIVE_TeDaBaoYu";
            public const string ZhenYu = "RENVOFEN_MICAPS3_INTERACTIVE_ZhenYu";
            public const string QingDongYu = "RENVOFEN_MICAPS3_INTERACTIVE_QingDongYu";
            public const string DongYu = "RENVOFEN_MICAPS3_INTERACTIVE_DongYu";
            public const string YuXue = "RENVOFEN_MICAPS3_INTERACTIVE_YuXue";
            public const string XiaoXue = "RENVOFEN_MICAPS3_INTERACTIVE_XiaoXue";
            public const string ZhongXue = "RENVOFEN_MICAPS3_INTERACTIVE_ZhongXue";
            public const string DaXue = "RENVOFEN_MICAPS3_INTERACTIVE_DaXue";
            public const string BaoXue = "RENVOFEN_MICAPS3_INTERACTIVE_BaoXue";
            public const string ZhenXue = "RENVOFEN_MICAPS3_INTERACTIVE_ZhenXue";
            public const string FuChen = "RENVOFEN_MICAPS3_INTERACTIVE_FuChen";
            public const string YangSha = "RENVOFEN_MICAPS3_INTERACTIVE_YangSha";
            public const string QiangShaBao = "RENVOFEN_MICAPS3_INTERACTIVE_QiangShaBao";
            public const string ShaBao = "RENVOFEN_MICAPS3_INTERACTIVE_ShaBao";
            public const string QingTian = "RENVOFEN_MICAPS3_INTERACTIVE_QingTian";
            public const string DuoYun = "RENVOFEN_MICAPS3_INTERACTIVE_DuoYun";
            public const string YingTian = "RENVOFEN_MICAPS3_INTERACTIVE_YingTian";
            public const string QingWu = "RENVOFEN_MICAPS3_INTERACTIVE_QingWu";
            public const string Wu = "RENVOFEN_MICAPS3_INTERACTIVE_Wu";
            public const string LeiBao = "RENVOFEN_MICAPS3_INTERACTIVE_LeiBao";
            public const string BingBao = "RENVOFEN_MICAPS3_INTERACTIVE_BingBao";
            public const string ShuangDong = "RENVOFEN_MICAPS3_INTERACTIVE_ShuangDong";
            public const string Yan = "RENVOFEN_MICAPS3_INTERACTIVE_Yan";
            public const string Mai = "RENVOFEN_MICAPS3_INTERACTIVE_Mai";
            public const string PointSign = "RENVOFEN_MICAPS3_INTERACTIVE_PointSign";
            public const string ZhuShi = "RENVOFEN_MICAPS3_INTERACTIVE_ZhuShi";
            /// <summary>
            /// The four ForwardSide ids break the naming pattern: fields A to D end in G, D, N and
            /// L, so ForwardSideB ends in D rather than B, and ForwardSideD ends in L.
            /// </summary>
            public const string ForwardSideA = "RENVOFEN_MICAPS3_INTERACTIVE_G";
            public const string ForwardSideB = "RENVOFEN_MICAPS3_INTERACTIVE_D";
            public const string ForwardSideC = "RENVOFEN_MICAPS3_INTERACTIVE_N";
            public const string ForwardSideD = "RENVOFEN_MICAPS3_INTERACTIVE_L";
        }
    }
}
