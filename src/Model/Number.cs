/*
 * Holds one row of the Number table: an Id, ten text columns, a GroupId and a ShowOrder. The
 * static constructor sets TableName to "Number", which LuckyName uses in all its SQL. KeyValue
 * picks one column based on Setting.DBKey.
 */
using Obremex.CommonLib.Util;
using Obremex.LuckyDraw.BLL;

namespace Obremex.LuckyDraw.Model
{
    public class Number
    {
        public static string TableName;
        public int Id;
        public string Col1;
        public string Col2;
        public string Col3;
        public string Col4;
        public string Col5;
        public string Col6;
        public string Col7;
        public string Col8;
        public string Col9;
        public string Col10;
        public int GroupId;
        public int ShowOrder;


        /// <summary>
        /// Builds "Col" + DBKey and returns the matching field, e.g. DBKey 4 returns Col4. Any
        /// value outside 1 to 10 returns an empty string.
        /// </summary>
        public string KeyValue
        {
            get
            {
                string strKey = "Col" + Obremex.LuckyDraw.BLL.Setting.DBKey + "";
                if (string.IsNullOrEmpty(strKey))
                {
                    return "";
                }


                if (strKey == "Col1")
                {
                    return Col1;
                }

                if (strKey == "Col2")
                {
                    return Col2;
                }

                if (strKey == "Col3")
                {
                    return Col3;
                }

                if (strKey == "Col4")
                {
                    return Col4;
                }

                if (strKey == "Col5")
                {
                    return Col5;
                }

                if (strKey == "Col6")
                {
                    return Col6;
                }

                if (strKey == "Col7")
                {
                    return Col7;
                }

                if (strKey == "Col8")
                {
                    return Col8;
                }

                if (strKey == "Col9")
                {
                    return Col9;
                }

                if (strKey == "Col10")
                {
                    return Col10;
                }

                return "";
            }
        }


        static Number()
        {
            TableName = "Number";
        }

        /// <summary>
        /// GroupId starts at -1, the same value LuckyName treats as all groups. Hash2Model
        /// overwrites it when a row is loaded.
        /// </summary>
        public Number()
        {            
            GroupId = -1;
        }
    }
}
