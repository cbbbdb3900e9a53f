/*
 * Index holds the start and end item positions of one displayed page; DataCount holds a single
 * count.
 */
using System;

namespace prireVan
{
    public class Index
    {
        /// <summary>
        /// ページ内に表示する先頭のインデックス
        /// </summary>
        public int START { get; set; }
        /// <summary>
        /// ページ内に表示する終了インデックス
        /// </summary>
        public int END { get; set; }
    }

    public class DataCount
    {
        /// <summary>
        /// データのカウント
        /// </summary>
        public int COUNT { get; set; }
    }
}
