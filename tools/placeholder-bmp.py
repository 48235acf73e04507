#!/usr/bin/env python3
"""Writes blank placeholder pictures (24-bit BMP, one plain colour each) to the paths given."""
import struct
import sys

COLOURS = [(200, 80, 80), (80, 160, 80), (80, 80, 200)]


def write_bmp(path, size, rgb):
    row = bytes([rgb[2], rgb[1], rgb[0]]) * size
    row += b"\0" * ((4 - len(row) % 4) % 4)
    pixels = row * size
    header = struct.pack("<2sIHHI", b"BM", 54 + len(pixels), 0, 0, 54)
    info = struct.pack("<IiiHHIIiiII", 40, size, size, 1, 24, 0, len(pixels), 2835, 2835, 0, 0)
    with open(path, "wb") as f:
        f.write(header + info + pixels)


for i, p in enumerate(sys.argv[1:]):
    write_bmp(p, 96, COLOURS[i % len(COLOURS)])
