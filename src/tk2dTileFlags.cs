/*
 * Combinable tile flip and rotation flags, each a separate bit starting at bit 24, leaving the
 * lower 24 bits zero.
 */
using System;

[Flags]
public enum tk2dTileFlags {
    None = 0,
    FlipX = 0x01000000,
    FlipY = 0x02000000,
    Rot90 = 0x04000000,
}
