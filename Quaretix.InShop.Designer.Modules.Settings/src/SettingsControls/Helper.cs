using System.Runtime.InteropServices;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    /// <summary>
    /// The result of VkKeyScan split into its bytes: Low is the key code, High the modifier bits.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct Helper
    {
        [FieldOffset(0)]
        public short Value;
        [FieldOffset(0)]
        public byte Low;
        [FieldOffset(1)]
        public byte High;
    }
}
