#!/usr/bin/env python3
"""Writes the level maps in src/Content/Levels as PNG files.

Each level has an object map and a scenery map. The object map is 7 columns wide;
column j sits at X = (j - 3) * 24 and row i (top row = 0) at Z = 48 * i, the way
EnemyWall reads it. Row 0 is the start line and the last row is the finish. The
background is opaque black; every object is one pixel in its colour:

  wall of slot k of wallTypes      slot 0 (224,128,64), 1 (224,128,128), 2 (126,126,126),
                                   3 (0,255,0), 4 (0,64,0), 5 + q (200,200,200 + q)
  static object of slot k          (255, 0, 10 * k)
  moving object of slot k          (0, 128, 255 - 10 * k)
  health can                       (255, 255, 0)

Walls stand in column 3, one about every 600 units, only inside the control-arm spans
and with nothing else in those spans. Outside them an object comes every 6 to 10 rows
in a pseudo-random column and a can about every 80 rows, none in the first 10 rows.
The giant wall (moving type 20) and the giant helicopter (moving type 21) appear once,
near the start. The scenery maps are 1x1 black placeholders.

The level table below is copied from src/LevelList.cs; keep the two in step.
Only the standard library is used, and the output is the same on every run.

Usage: python3 tools/make_levels.py
"""

import os
import struct
import zlib

MAP_WIDTH = 7
ROW_UNITS = 48
# Distance past the last camera change or control-arm point that the map runs on to.
RUN_OUT_UNITS = 1500
# Map length when a level has no camera changes or control-arm points.
DEFAULT_UNITS = 12000
WALL_SPACING_UNITS = 600
FIRST_FREE_ROWS = 10
CAN_SPACING_ROWS = 80
GIANT_TYPES = (20, 21)

BLACK = (0, 0, 0, 255)
CAN_COLOR = (255, 255, 0, 255)
WALL_COLORS = [(224, 128, 64), (224, 128, 128), (126, 126, 126), (0, 255, 0), (0, 64, 0)]

# name, static types, moving types, wall types, avatar edge distance,
# camera change positions, control-arm points (all as in LevelList.cs)
LEVELS = [
    ("highway1", [13, 14, 9, 10, 11, 12], [10, 11, 13, 16, 9, 12], [13, 1, 25, 9, 17], 82,
     [3000, 7240, 13200, 14330, 21650], [14360, 21560]),
    ("tunnel1", [16, 17, 18, 5, 6], [2, 5, 20], [], 53,
     [], []),
    ("lake1", [15], [21, 22], [], 82,
     [900, 5000, 6900, 11000, 12900, 17000, 18200], []),
    ("fields1", [1, 8, 6, 7, 2, 3], [1, 4, 9, 17, 18, 2], [12, 3, 24, 6, 16], 82,
     [14600, 18200, 20000, 24850, 32350], [25600, 32260]),
    ("highway2", [13, 7, 9, 10, 11, 12], [10, 13, 15, 9], [11, 4, 22, 8, 19], 82,
     [9030, 16020], [9060, 15930]),
    ("lake2", [15], [21, 22], [], 82,
     [900, 5000, 7100, 7350, 17280, 17900, 23000, 24200], []),
    ("fields2", [1, 8, 6, 7, 2, 3], [1, 4, 9, 17, 18, 2], [2, 5, 23, 14, 7], 82,
     [9130, 16450], [9160, 16310]),
    ("tunnel2", [16, 17, 18, 5, 6], [2, 5, 20], [], 53,
     [5900, 6000, 6100, 6200, 17550, 17650, 17750, 17750], []),
    ("space1", [2, 3, 5, 7, 17], [3, 8, 1, 7, 19], [], 58,
     [970, 10270, 18650, 28860], []),
    ("space2", [], [], [5, 13, 24, 3, 18, 4, 22, 8, 25, 6, 19, 14, 9, 23, 7, 10, 15, 16, 20, 21, 1, 12, 2, 17, 11], 58,
     [420, 17600], [960, 17570]),
]


class Random:
    """Small linear congruential generator, so the maps never depend on Python's own."""

    def __init__(self, seed):
        self.state = seed & 0xFFFFFFFF

    def next(self):
        self.state = (self.state * 1664525 + 1013904223) & 0xFFFFFFFF
        return self.state >> 16

    def between(self, low, high):
        """A whole number from low to high, both included."""
        return low + self.next() % (high - low + 1)


def wall_color(slot):
    if slot < len(WALL_COLORS):
        return WALL_COLORS[slot] + (255,)
    return (200, 200, 200 + slot - len(WALL_COLORS), 255)


def static_color(slot):
    return (255, 0, 10 * slot, 255)


def moving_color(slot):
    return (0, 128, 255 - 10 * slot, 255)


def write_png(path, width, height, pixels):
    """pixels: list of rows, each a list of (r, g, b, a). Writes 8-bit RGBA."""
    raw = bytearray()
    for row in pixels:
        raw.append(0)  # filter type: none
        for pixel in row:
            raw.extend(pixel)

    def chunk(kind, data):
        body = kind + data
        return struct.pack(">I", len(data)) + body + struct.pack(">I", zlib.crc32(body) & 0xFFFFFFFF)

    png = b"\x89PNG\r\n\x1a\n"
    png += chunk(b"IHDR", struct.pack(">IIBBBBB", width, height, 8, 6, 0, 0, 0))
    png += chunk(b"IDAT", zlib.compress(bytes(raw), 9))
    png += chunk(b"IEND", b"")
    with open(path, "wb") as f:
        f.write(png)


def build_object_map(index, level):
    name, static_types, moving_types, wall_types, edge, camera_points, arm_points = level
    random = Random(1000 + index * 7919)

    last_point = max(camera_points + arm_points) if camera_points or arm_points else None
    end_units = last_point + RUN_OUT_UNITS if last_point is not None else DEFAULT_UNITS
    rows = -(-end_units // ROW_UNITS) + 1
    pixels = [[BLACK] * MAP_WIDTH for _ in range(rows)]

    # Tunnels and space are narrower: keep to the inner five columns there.
    columns = list(range(1, 6)) if edge in (53, 58) else list(range(MAP_WIDTH))

    spans = [(arm_points[m], arm_points[m + 1]) for m in range(0, len(arm_points) - 1, 2)]

    def in_span(row):
        z = row * ROW_UNITS
        return any(start <= z <= end for start, end in spans)

    summary = {"name": name, "rows": rows, "walls": 0, "static": 0, "moving": 0, "giant": 0, "cans": 0}

    # Walls: one every WALL_SPACING_UNITS inside each span, cycling through the slots.
    slot = 0
    for start, end in spans:
        z = start + WALL_SPACING_UNITS // 2
        while z <= end:
            row = int(round(z / ROW_UNITS))
            if in_span(row) and wall_types:
                pixels[row][3] = wall_color(slot % len(wall_types))
                slot += 1
                summary["walls"] += 1
            z += WALL_SPACING_UNITS

    # Giant moving objects: once each, near the start, in the middle column.
    used_rows = set()
    for k, kind in enumerate(moving_types):
        if kind in GIANT_TYPES:
            row = random.between(15, 25)
            while row in used_rows or in_span(row):
                row += 1
            pixels[row][3] = moving_color(k)
            used_rows.add(row)
            summary["giant"] += 1

    # Everything else the level can place at random.
    choices = [("static", k) for k in range(len(static_types))]
    choices += [("moving", k) for k, kind in enumerate(moving_types) if kind not in GIANT_TYPES]

    next_object = FIRST_FREE_ROWS + random.between(0, 4)
    next_can = CAN_SPACING_ROWS + random.between(-5, 5)
    for row in range(FIRST_FREE_ROWS, rows - 1):
        if in_span(row) or row in used_rows:
            continue
        column = columns[random.between(0, len(columns) - 1)]
        if row >= next_can:
            pixels[row][column] = CAN_COLOR
            summary["cans"] += 1
            next_can = row + CAN_SPACING_ROWS + random.between(-5, 5)
            continue
        if row >= next_object and choices:
            kind, k = choices[random.between(0, len(choices) - 1)]
            pixels[row][column] = static_color(k) if kind == "static" else moving_color(k)
            summary[kind] += 1
            next_object = row + random.between(6, 10)

    return rows, pixels, summary


def main():
    root = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
    out_dir = os.path.join(root, "src", "Content", "Levels")
    os.makedirs(out_dir, exist_ok=True)

    for index, level in enumerate(LEVELS):
        name = level[0]
        rows, pixels, summary = build_object_map(index, level)
        write_png(os.path.join(out_dir, name + "Objects.png"), MAP_WIDTH, rows, pixels)
        write_png(os.path.join(out_dir, name + "Scenery.png"), 1, 1, [[BLACK]])
        print("{name}: {rows} rows, {walls} walls, {static} static, {moving} moving, "
              "{giant} giant, {cans} cans".format(**summary))


if __name__ == "__main__":
    main()
