/*
 * Styling helpers for NPOI .xlsx workbooks. They set four-sided borders with centred alignment,
 * solid header fills from an RGB colour, text wrapping, fonts and borders around merged ranges.
 * The style helpers change a caller-supplied XSSFCellStyle, and the font helpers create a new font
 * in the workbook. Callers then apply the results to their cells themselves.
 */
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using SixLabors.ImageSharp.PixelFormats;

namespace backend.util
{
    public class ExcelUitl
    {
        /// <summary>
        /// Pure yellow, R 255, G 255, B 0.
        /// </summary>
        private static Rgb24 rgb24 = new Rgb24(255, 255, 0);

        public static void SetCellBorder(ref XSSFCellStyle cellStyle, BorderStyle border)
        {
            cellStyle.BorderLeft = border;
            cellStyle.BorderTop = border;
            cellStyle.BorderRight = border;
            cellStyle.BorderBottom = border;
            // Besides the four borders, this also centres content horizontally and vertically, so
            // any cell given a border this way is centred too.
            cellStyle.Alignment = HorizontalAlignment.Center;
            cellStyle.VerticalAlignment = VerticalAlignment.Center;
        }
        public static void SetCellHeaderBackground(ref XSSFCellStyle cellStyle, Rgb24 rgb)
        {
            XSSFColor color = new XSSFColor(rgb);
            cellStyle.SetFillForegroundColor(color);
            // SolidForeground is needed for the foreground colour to show as the cell background.
            cellStyle.FillPattern = FillPattern.SolidForeground;
        }
        public static void SetWordWrap(ref XSSFCellStyle cellStyle)
        {
            cellStyle.WrapText = true;
        }
        public static XSSFFont SetFont(XSSFWorkbook wb, int fontSize, SixLabors.ImageSharp.Color color, bool isBold = false, string fontName = "楷体")
        {
            // Each call creates a new font in the workbook instead of reusing one. The cast
            // requires an XSSFWorkbook, meaning an .xlsx file.
            XSSFFont font = (XSSFFont)wb.CreateFont();
            XSSFColor xssfColor = new XSSFColor(color);
            font.SetColor(xssfColor);
            font.FontHeightInPoints = fontSize;
            font.FontName = fontName;
            font.IsBold = isBold;
            return font;
        }
        public static XSSFFont SetFont(IRow wb, int fontSize, SixLabors.ImageSharp.Color color, bool isBold = false, string fontName = "楷体")
        {
            // Same as the workbook overload, but it reaches the workbook through the row's sheet,
            // so the row must belong to an XSSF workbook.
            XSSFFont font = (XSSFFont)wb.Sheet.Workbook.CreateFont();
            XSSFColor xssfColor = new XSSFColor(color);
            font.SetColor(xssfColor);
            font.FontHeightInPoints = fontSize;
            font.FontName = fontName;
            font.IsBold = isBold;
            return font;
        }
        /// <summary>
        /// RegionUtil applies the border to the edge cells of the range, which is how a merged
        /// region gets an outline when a single cell style is not enough.
        /// </summary>
        public static void SetRegionBorderStyle(BorderStyle border, CellRangeAddress cellRange, ISheet sheet)
        {
            RegionUtil.SetBorderLeft(border, cellRange, sheet);
            RegionUtil.SetBorderTop(border, cellRange, sheet);
            RegionUtil.SetBorderRight(border, cellRange, sheet);
            RegionUtil.SetBorderBottom(border, cellRange, sheet);
        }
    }
    
}
