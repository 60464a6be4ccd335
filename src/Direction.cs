/*
 * Axis flags that combine bitwise; Both equals Horizontal | Vertical, 1 | 2 = 3.
 */
using System;

[Flags]
public enum Direction { None = 0, Horizontal = 1, Vertical = 2, Both = 3 };
