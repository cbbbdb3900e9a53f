/*
 * Works out which slice of the item list one page shows. It reuses a single Index object, so every
 * call returns the same instance with new values.
 */
using System;
using System.Windows.Forms;

namespace prireVan
{
    /// <summary>
    /// ページングで処理する場合のクラス
    /// </summary>
    public class PagingControl
    {
        Index index = new Index();

        /// <summary>
        /// 表示するインデックスを取得
        /// </summary>
        /// <param name="pageItemCount">１ページのアイテム数</param>
        /// <param name="pageNo">ページNo</param>
        /// <param name="maxIndex">アイテムの最大数</param>
        /// <returns>取得したインデックス</returns>
        public Index GetDisplayIndex(int pageItemCount, ref int pageNo, int maxIndex)
        {
            //現在のページ

            index.START = pageItemCount * (pageNo - 1);
            index.END = pageItemCount * (pageNo);

            // The end is clipped to the item count, for example 8 per page, page 3 and 20 items
            // give 16 and 24, clipped to 20.
            if (maxIndex < index.END)
                index.END = maxIndex;

            // When the page starts at or past the last item, the previous page is shown instead: 8
            // per page, page 4 and 24 items give a start of 24, so the range becomes 16 to 24; its
            // end is clipped too, so 20 items give 16 to 20.
            if (maxIndex <= index.START)
            {
                index.START = pageItemCount * (pageNo - 2);
                index.END = Math.Min(pageItemCount * (pageNo - 1), maxIndex);
            }

            // With zero items, page 1 drops back to a start of -8, which is raised to 0 here,
            // giving an empty range of 0 to 0.
            if (index.START < 0) index.START = 0;
            return index;
        }
    }
}
