/*
 * Holds paging state for list views: current page (default 1), page size (default 50) and total
 * row count. Change notification goes through BaseViewModel. Setting TotalRow recomputes
 * PageTotalCount, which raises its own notification.
 */
using backend.ViewModel;
using System;

namespace backend.model.ControllMode
{
    /// <summary>
    /// 分页模型
    /// </summary>
    public class Paging : BaseViewModel
    {
        private int pageIndex = 1;

        /// <summary>
        /// 当前页数
        /// </summary>
        public int PageIndex
        {
            get { return pageIndex; }
            set { pageIndex = value; OnPropertyChanged("PageIndex"); }
        }

        private int pageSize = 50;

        /// <summary>
        /// 每页显示条数
        /// </summary>
        public int PageSize
        {
            get { return pageSize; }
            set { pageSize = value; OnPropertyChanged("PageSize"); }
        }

        private int totalRow = 0;

        /// <summary>
        /// 数据库总行数
        /// </summary>
        public int TotalRow
        {
            get { return totalRow; }
            // Decimal division keeps the fraction for Math.Ceiling, so 101 rows at 50 per page
            // gives 3 pages. A PageSize of 0 throws DivideByZeroException, and a later change to
            // PageSize does not recompute the page count.
            set { totalRow = value; this.PageTotalCount = (int)Math.Ceiling(Convert.ToDecimal(totalRow) / Convert.ToDecimal(pageSize)); }
        }


        private int pageTotalCount = 0;

        /// <summary>
        /// 总页数
        /// </summary>
        public int PageTotalCount
        {
            get { return pageTotalCount; }
            set { pageTotalCount = value;OnPropertyChanged("PageTotalCount"); }
        }

    }
}
