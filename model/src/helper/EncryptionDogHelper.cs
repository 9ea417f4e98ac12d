/*
 * Wraps a native hardware-dongle library through P/Invoke. Each instance holds call inputs as
 * public fields: cascade number, password, memory address, byte count, data buffer, and the new
 * password and cascade. It also holds the outputs Retcode, DogResult and CurrentNu. A caller sets
 * the inputs, calls one method, then reads Retcode and any output field. Every method pins the
 * fields it passes with fixed, so the native side can write through those pointers during the
 * call.
 */
using System;
        using System.Runtime.InteropServices;

        namespace helper
        {
            public class EncryptionDogHelper
            {
                /// <summary>
                /// Byte count passed to the read, write and convert calls. It must not exceed
                /// DogData's length, because the native side receives only a pointer.
                /// </summary>
                public ushort DogBytes;//--获取校验位数
                public ushort DogAddr;//--加密锁内存地址
                public UInt32 DogPassword;//--设置密码
                public UInt32 NewPassword;//--新密码
                public UInt32 DogResult;//--硬件演算结果
                public UInt32 CurrentNu;//--返回硬件ID
                public ushort DogCascade;//--加密狗序号
                public ushort NewCascade;//--新序号
                public byte[] DogData;//--创建数组
                /// <summary>
                /// Status from the last call, written by the native code; its values are not
                /// interpreted in this class.
                /// </summary>
                public UInt32 Retcode;//--设置函数返回值
                /// <summary>
                /// Every entry point uses the C calling convention and returns status through a
                /// pointer rather than a return value. CharSet has no effect, since no strings are
                /// passed.
                /// </summary>
                [DllImport(@"htbdog.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
                public static unsafe extern void Check_Dog(ushort Cascade, UInt32 Password, UInt32* lpRet);


                [DllImport(@"htbdog.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
                public static unsafe extern void Read_Dog(ushort Cascade, UInt32 Password,
                  ushort addr, ushort bytes, void* pdata, UInt32* lpRet);
                [DllImport(@"htbdog.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]

                public static unsafe extern void Write_Dog(ushort Cascade, UInt32 Password,
                  ushort addr, ushort bytes, void* pdata, UInt32* lpRet);
                [DllImport(@"htbdog.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
                public static unsafe extern void Convert_Dog(ushort Cascade, UInt32 Password, ushort bytes,
                  void* pdata, void* pResult, UInt32* lpRet);
                [DllImport(@"htbdog.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
                public static unsafe extern void DisableShare_Dog(ushort Cascade, UInt32 Password, UInt32* lpRet);
                [DllImport(@"htbdog.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
                public static unsafe extern void SetPassword_Dog(ushort Cascade, UInt32 Password, UInt32 InNewPassword,
                  UInt32* lpRet);
                [DllImport(@"htbdog.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
                public static unsafe extern void SetCascade_Dog(ushort Cascade, UInt32 Password, ushort NewCascade,
                  UInt32* lpRet);
                [DllImport(@"htbdog.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
                public static unsafe extern void GetCurrentNo_Dog(ushort Cascade, UInt32* lpCurrentNo, UInt32* lpRet);
                /// <summary>
                /// 检查加密锁是否存在
                /// </summary>
                public unsafe void CheckDog()
                {
                    try
                    {
                        // Pins Retcode so its address stays valid while the native code writes
                        // into it.
                        fixed (UInt32* Ret = &Retcode)
                        {
                            Check_Dog(this.DogCascade, this.DogPassword, Ret);
                        }

                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }

                }
                /// <summary>
                /// 读取数据
                /// </summary>
                public unsafe void ReadDog()
                {
                    try
                    {
                        // DogData must be non-null and non-empty, because taking the address of
                        // element 0 throws otherwise. The bytes read land in DogData.
                        fixed (byte* pdata = &DogData[0])
                        {
                            fixed (UInt32* Ret = &Retcode)
                            {
                                Read_Dog(this.DogCascade, this.DogPassword, this.DogAddr, this.DogBytes, pdata, Ret);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }

                }
                /// <summary>
                /// 写入数据
                /// </summary>
                public unsafe void WriteDog()
                {
                    // Uses the same pinning as ReadDog, with DogBytes bytes of DogData written at
                    // DogAddr.
                    fixed (byte* pdata = &DogData[0])
                    {
                        fixed (UInt32* Ret = &Retcode)
                        {
                            Write_Dog(this.DogCascade, this.DogPassword, this.DogAddr, this.DogBytes, pdata, Ret);
                        }
                    }
                }
                /// <summary>
                /// 硬件演算
                /// </summary>
                public unsafe void ConvertDog()
                {
                    // DogBytes bytes of DogData go in, and the computed value is written into
                    // DogResult.
                    fixed (UInt32* Ret = &Retcode)
                    {
                        fixed (UInt32* pResult = &DogResult)
                        {
                            fixed (byte* pdata = &DogData[0])
                            {
                                Convert_Dog(this.DogCascade, this.DogPassword, this.DogBytes, pdata, pResult, Ret);
                            }
                        }
                    }
                }
                /// <summary>
                /// 关闭网络共享
                /// </summary>
                public unsafe void DisableShareDog()
                {
                    // Needs only the cascade and current password; the outcome is reported through
                    // Retcode alone.
                    fixed (UInt32* Ret = &Retcode)
                    {

                        DisableShare_Dog(this.DogCascade, this.DogPassword, Ret);
                    }
                }
                /// <summary>
                /// 修改密码
                /// </summary>
                public unsafe void SetPasswordDog()
                {
                    fixed (UInt32* Ret = &Retcode)
                    {
                        // Sends NewPassword without updating DogPassword, so later calls keep
                        // using the old value until the caller changes the field.
                        SetPassword_Dog(this.DogCascade, this.DogPassword, this.NewPassword, Ret);
                    }
                }

                /// <summary>
                /// 修改序列号
                /// </summary>
                public unsafe void SetCascadeDog()
                {
                    fixed (UInt32* Ret = &Retcode)
                    {
                        // Sends NewCascade without updating DogCascade, so later calls still
                        // address the old cascade number.
                        SetCascade_Dog(this.DogCascade, this.DogPassword, this.NewCascade, Ret);
                    }
                }
                /// <summary>
                /// 读取硬件ID
                /// </summary>
                public unsafe void GetCurrentNoDog()
                {
                    fixed (UInt32* Ret = &Retcode)
                    {
                        fixed (UInt32* psrlnum = &CurrentNu)
                        {
                            // Unlike the other calls, this one passes no password; the hardware ID
                            // is written into CurrentNu.
                            GetCurrentNo_Dog(this.DogCascade, psrlnum, Ret);
                        }
                    }
                }
            }
        }
