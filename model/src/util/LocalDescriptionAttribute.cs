using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace util
{
    /// <summary>
    /// Description of an enum member taken from the loaded language dictionaries (see
    /// SystemCommon.SetLanguageResources) under ResourceKey; without a loaded text it is the key
    /// itself.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public class LocalDescriptionAttribute : DescriptionAttribute
    {
        public string ResourceKey { get; set; }

        public override string Description
        {
            get
            {
                try
                {
                    return FindText(ResourceKey) ?? ResourceKey;
                }
                catch (Exception)
                {
                    // No WPF application (or no WPF at all) to look the text up in.
                    return ResourceKey;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string FindText(string key)
        {
            return key == null ? null : Application.Current?.TryFindResource(key) as string;
        }
    }
}
