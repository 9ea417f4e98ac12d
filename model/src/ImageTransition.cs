/*
 * Converts a GDI+ Bitmap into a WPF ImageSource. It goes through a native HBITMAP and then frees
 * that handle with gdi32's DeleteObject.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Windows.Media;

/// <summary>
/// 图片交换
/// </summary>
public class ImageTransition
{
    /// <summary>
    /// 删除GDI对象
    /// </summary>
    /// <param name="hObject">要删除对象的句柄</param>
    /// <returns>如果函数成功，返回值为非零。如果函数失败，返回值是零。要获得更多的错误信息，请调用 GetLastError。</returns>
    [DllImport("gdi32.dll", SetLastError = true)]
    static extern bool DeleteObject(IntPtr hObject);

    /// <summary>
    /// Bitmap到BitmapSource 
    /// </summary>
    public static ImageSource BitmapToBitmapSource(System.Drawing.Bitmap bitmap)
    {
        // 这里可能会爆出异常，因为bitmap 这个对象的宽度和高度可能是零
        IntPtr ptr = bitmap.GetHbitmap();
        // Int32Rect.Empty and empty size options take the whole bitmap at its own size.
        System.Windows.Media.ImageSource img = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                    ptr,
                    IntPtr.Zero,
                    System.Windows.Int32Rect.Empty,
                    System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());


        // GetHbitmap creates a new GDI object each call, and the caller must delete it, or every
        // conversion leaks a handle.
        if (!DeleteObject(ptr))
        {
            // The parameterless Win32Exception reads the last Win32 error, which SetLastError =
            // true keeps from the DeleteObject call.
            throw new System.ComponentModel.Win32Exception();
        }

        return img;
    }
}
