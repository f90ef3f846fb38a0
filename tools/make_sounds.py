#!/usr/bin/env python3
"""Writes the XACT sound banks in src/Content/Audio: Sounds.xgs, Sounds.xwb and Sounds.xsb.

The game loads them with AudioEngine("Content/Audio/Sounds.xgs"), an in-memory
WaveBank(engine, "Content/Audio/Sounds.xwb") and SoundBank(engine, "Content/Audio/Sounds.xsb").
The layout is the XACT 3 binary layout as MonoGame's reader (MonoGame.Framework/Audio/Xact)
reads it: content version 46, settings tool version 42, sound bank tool version 43.

Global settings (Sounds.xgs)
  Categories  Global, Default (parent Global) and Music (parent Global, background music),
              no instance limit, 0 dB.
  Variables   Volume            public cue-instance variable, 0..100, starts at 100.
                                SoundManager sets it to soundLevel or musicLevel (0..100)
                                scaled by distance or fade.
              Distance          reserved cue-instance variable set by Cue.Apply3D.
              OrientationAngle  reserved cue-instance variable set by Cue.Apply3D.
  RPC curve   One curve from Volume to the sound volume, used by every sound. MonoGame
              multiplies the sound's gain by 10 ^ (curve value / 100 / 20), the curve value
              being in hundredths of a decibel. The points follow 20 * log10(Volume / 100), so
              the gain is about Volume / 100: 100 is full (0 dB), 50 is half (-6 dB), 10 is a
              tenth (-20 dB), and 0 is -96 dB, which XACT treats as silent. Distance falloff is
              already in the Volume value the game passes, so no curve reads Distance.

Wave bank (Sounds.xwb)
  One placeholder wave per cue: a sine tone, 22050 Hz, 16-bit mono PCM, each at its own pitch.
  Effects last 0.15 s with a short fade in and out; looping cues hold a whole number of cycles
  so they loop without a click (music 1 s, "wall" and "rotorLong" 0.2 s).

Sound bank (Sounds.xsb)
  One simple cue per name SoundManager.Load asks for. An effect cue plays a simple sound
  (category Default). A looping cue plays a complex sound with one track whose Play Wave event
  has loop count 255 (forever); music is in category Music, "wall" and "rotorLong" in Default.

Only the standard library is used, and the output is the same on every run (no time stamps).

Usage: python3 tools/make_sounds.py
"""

import math
import os
import struct

OUT_DIR = os.path.join(os.path.dirname(os.path.abspath(__file__)), "..", "src", "Content", "Audio")
BANK_NAME = "Sounds"

SAMPLE_RATE = 22050
EFFECT_SECONDS = 0.15
MUSIC_SECONDS = 1.0
LOOP_SECONDS = 0.2
FADE_SECONDS = 0.005
AMPLITUDE = 0.5

CONTENT_VERSION = 46
XGS_TOOL_VERSION = 42
XSB_TOOL_VERSION = 43
XWB_HEADER_VERSION = 44

# Volume byte that XACT's builder writes for 0 dB.
ZERO_DB = 0xB4
NONE16 = 0xFFFF
NONE32 = 0xFFFFFFFF

# Categories: name, parent index (None for the root), visibility flags (1 = background music,
# 2 = public).
CATEGORIES = [
    ("Global", None, 0x02),
    ("Default", 0, 0x02),
    ("Music", 0, 0x03),
]
CATEGORY_DEFAULT = 1
CATEGORY_MUSIC = 2

# Variable flags: 1 = public, 2 = read-only, 4 = cue instance (otherwise global), 8 = reserved.
VAR_PUBLIC = 0x01
VAR_CUE = 0x04
VAR_RESERVED = 0x08
# name, flags, initial value, minimum, maximum
VARIABLES = [
    ("Volume", VAR_PUBLIC | VAR_CUE, 100.0, 0.0, 100.0),
    ("Distance", VAR_PUBLIC | VAR_CUE | VAR_RESERVED, 0.0, 0.0, 3.4028234663852886e38),
    ("OrientationAngle", VAR_PUBLIC | VAR_CUE | VAR_RESERVED, 0.0, -180.0, 180.0),
]
VOLUME_VARIABLE = 0
RPC_PARAMETER_VOLUME = 0
RPC_POINT_LINEAR = 0
# Volume values at which the curve has a point; in between it is linear in decibels.
VOLUME_CURVE_POSITIONS = [0, 1, 2, 5, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100]
SILENT_HUNDREDTHS_DB = -9600.0

# Cue name, kind ("effect", "loop" or "music") and tone frequency in Hz. The names are the ones
# SoundManager.Load asks for, in its order.
CUES = [
    ("select", "effect", 880),
    ("confirm", "effect", 988),
    ("cancel", "effect", 660),
    ("walkLeft", "effect", 392),
    ("walkRight", "effect", 415),
    ("swim1", "effect", 440),
    ("swim2", "effect", 466),
    ("hit", "effect", 330),
    ("fall", "effect", 294),
    ("moo", "effect", 247),
    ("rocket", "effect", 1047),
    ("rotor", "effect", 523),
    ("rolling", "effect", 554),
    ("dropping", "effect", 587),
    ("car", "effect", 622),
    ("bounceLight", "effect", 698),
    ("bounceHeavy", "effect", 740),
    ("wall", "loop", 185),
    ("rotorLong", "loop", 210),
    ("contact", "effect", 784),
    ("flame", "effect", 831),
    ("can", "effect", 1175),
    ("victory", "effect", 1319),
    ("fail", "effect", 277),
    ("bgMusicD2", "music", 110),
    ("bgMusicRC", "music", 131),
    ("bgMusicAAB", "music", 147),
    ("bgMusicID", "music", 165),
    ("bgMusicAAO", "music", 196),
]


def u8(value):
    return struct.pack("<B", value)


def u16(value):
    return struct.pack("<H", value)


def s16(value):
    return struct.pack("<h", value)


def u32(value):
    return struct.pack("<I", value)


def u64(value):
    return struct.pack("<Q", value)


def f32(value):
    return struct.pack("<f", value)


def name_field(name, size=64):
    data = name.encode("ascii")
    return data + b"\0" * (size - len(data))


def align(data, boundary):
    return data + b"\0" * (-len(data) % boundary)


def tone(frequency, seconds, fade):
    """Returns 16-bit mono PCM of a sine tone; with fade, the ends ramp in and out."""
    count = int(round(seconds * SAMPLE_RATE))
    fade_count = int(round(FADE_SECONDS * SAMPLE_RATE))
    samples = bytearray()
    for i in range(count):
        gain = AMPLITUDE
        if fade:
            gain *= min(1.0, i / fade_count, (count - 1 - i) / fade_count)
        value = int(round(32767 * gain * math.sin(2 * math.pi * frequency * i / SAMPLE_RATE)))
        samples += s16(value)
    return bytes(samples)


def wave_data(kind, frequency):
    if kind == "effect":
        return tone(frequency, EFFECT_SECONDS, True)
    # A looping wave must hold a whole number of cycles.
    seconds = MUSIC_SECONDS if kind == "music" else LOOP_SECONDS
    if frequency * int(round(seconds * SAMPLE_RATE)) % SAMPLE_RATE != 0:
        raise ValueError("loop tone %d Hz is not a whole number of cycles" % frequency)
    return tone(frequency, seconds, False)


def volume_curve_points():
    """Points (position, value in hundredths of a decibel) of the Volume curve."""
    points = []
    for position in VOLUME_CURVE_POSITIONS:
        if position == 0:
            value = SILENT_HUNDREDTHS_DB
        else:
            value = round(2000.0 * math.log10(position / 100.0))
        points.append((float(position), float(value)))
    return points


def make_xgs():
    """Returns the global settings file and the file offset of its Volume curve."""
    header_size = 77
    out = bytearray(b"\0" * header_size)

    categories_offset = len(out)
    for name, parent, visibility in CATEGORIES:
        out += u8(0xFF)                      # no instance limit
        out += u16(0) + u16(0)               # fade in, fade out (ms)
        out += u8(0)                         # crossfade type and max instance behaviour
        out += u16(NONE16 if parent is None else parent)
        out += u8(ZERO_DB)
        out += u8(visibility)

    variables_offset = len(out)
    for name, flags, initial, minimum, maximum in VARIABLES:
        out += u8(flags) + f32(initial) + f32(minimum) + f32(maximum)

    rpc_offset = len(out)
    points = volume_curve_points()
    out += u16(VOLUME_VARIABLE) + u8(len(points)) + u16(RPC_PARAMETER_VOLUME)
    for position, value in points:
        out += f32(position) + f32(value) + u8(RPC_POINT_LINEAR)

    category_names_offset = len(out)
    category_name_offsets = []
    for name, parent, visibility in CATEGORIES:
        category_name_offsets.append(len(out))
        out += name.encode("ascii") + b"\0"

    variable_names_offset = len(out)
    variable_name_offsets = []
    for variable in VARIABLES:
        variable_name_offsets.append(len(out))
        out += variable[0].encode("ascii") + b"\0"

    # Name index tables: offset of each name and an unused link.
    category_name_index_offset = len(out)
    for offset in category_name_offsets:
        out += u32(offset) + u16(NONE16)
    variable_name_index_offset = len(out)
    for offset in variable_name_offsets:
        out += u32(offset) + u16(NONE16)

    header = bytearray()
    header += b"XGSF"
    header += u16(CONTENT_VERSION) + u16(XGS_TOOL_VERSION)
    header += u16(0)                         # crc (not checked by the reader)
    header += u64(0)                         # last modified
    header += u8(3)                          # platform: Windows
    header += u16(len(CATEGORIES)) + u16(len(VARIABLES))
    header += u16(0) + u16(0)                # name hash tables: none
    header += u16(1)                         # RPC curves
    header += u16(0) + u16(0)                # DSP presets, DSP parameters
    header += u32(categories_offset) + u32(variables_offset)
    header += u32(NONE32) + u32(category_name_index_offset)
    header += u32(NONE32) + u32(variable_name_index_offset)
    header += u32(category_names_offset) + u32(variable_names_offset)
    header += u32(rpc_offset) + u32(NONE32) + u32(NONE32)
    assert len(header) == header_size
    out[:header_size] = header
    return bytes(out), rpc_offset


def make_xwb(waves):
    """Returns an in-memory wave bank holding the given PCM waves in order."""
    alignment = 4
    header_size = 52
    bank_data_size = 96
    metadata_size = 24

    bank_data_offset = header_size
    metadata_offset = bank_data_offset + bank_data_size
    metadata_length = metadata_size * len(waves)
    seek_tables_offset = metadata_offset + metadata_length
    entry_names_offset = seek_tables_offset
    wave_data_offset = entry_names_offset + (-entry_names_offset % alignment)

    wave_region = bytearray()
    metadata = bytearray()
    for data in waves:
        wave_region = bytearray(align(bytes(wave_region), alignment))
        samples = len(data) // 2
        # Format: PCM tag 0, 1 channel, rate, block align 2, 16 bits.
        mini_format = 0 | (1 << 2) | (SAMPLE_RATE << 5) | (2 << 23) | (1 << 31)
        metadata += u32(samples << 4)        # flags 0, duration in samples
        metadata += u32(mini_format)
        metadata += u32(len(wave_region)) + u32(len(data))
        metadata += u32(0) + u32(0)          # loop region: none (a looping event loops it all)
        wave_region += data

    out = bytearray()
    out += b"WBND"
    out += u32(CONTENT_VERSION) + u32(XWB_HEADER_VERSION)
    out += u32(bank_data_offset) + u32(bank_data_size)
    out += u32(metadata_offset) + u32(metadata_length)
    out += u32(seek_tables_offset) + u32(0)
    out += u32(entry_names_offset) + u32(0)
    out += u32(wave_data_offset) + u32(len(wave_region))
    assert len(out) == header_size

    out += u32(0)                            # flags: in-memory, no entry names
    out += u32(len(waves))
    out += name_field(BANK_NAME)
    out += u32(metadata_size) + u32(64) + u32(alignment)
    out += u32(0)                            # compact format: unused
    out += u64(0)                            # build time
    out += metadata
    out += b"\0" * (wave_data_offset - len(out))
    out += wave_region
    return bytes(out)


def rpc_block(rpc_code):
    """RPC part of a sound: its length, then the curves it uses (by settings file offset)."""
    return u16(2 + 1 + 4) + u8(1) + u32(rpc_code)


def simple_sound(category, track, rpc_code):
    body = rpc_block(rpc_code)
    head_size = 1 + 2 + 1 + 2 + 1 + 2 + 2 + 1
    out = bytearray()
    out += u8(0x02)                          # simple sound with a sound RPC
    out += u16(category) + u8(ZERO_DB) + s16(0) + u8(0)
    out += u16(head_size + len(body))
    out += u16(track) + u8(0)                # wave index, wave bank 0
    out += body
    return bytes(out)


def looping_sound(category, track, rpc_code, offset):
    """A complex sound at the given file offset: one track playing the wave forever."""
    head_size = 1 + 2 + 1 + 2 + 1 + 2 + 1
    body = rpc_block(rpc_code)
    track_size = 1 + 4 + 2 + 2
    events_offset = offset + head_size + len(body) + track_size
    events = bytearray()
    events += u8(1)                          # one event
    events += u32(1)                         # Play Wave at time 0
    events += u16(0)                         # random offset
    events += u8(0xFF)                       # separator
    events += u8(0)                          # event flags
    events += u16(track) + u8(0)             # wave index, wave bank 0
    events += u8(255)                        # loop count: forever
    events += u16(0) + u16(0)                # pan angle, pan arc
    out = bytearray()
    out += u8(0x03)                          # complex sound with a sound RPC
    out += u16(category) + u8(ZERO_DB) + s16(0) + u8(0)
    out += u16(head_size + len(body) + track_size + len(events))
    out += u8(1)                             # one track
    out += body
    out += u8(ZERO_DB) + u32(events_offset) + u16(0) + u16(0)
    out += events
    return bytes(out)


def make_xsb(rpc_code):
    header_size = 74 + 64
    cue_count = len(CUES)
    wave_bank_names_offset = header_size
    simple_cues_offset = wave_bank_names_offset + 64
    sounds_offset = simple_cues_offset + 5 * cue_count

    sounds = bytearray()
    sound_offsets = []
    for index, (name, kind, frequency) in enumerate(CUES):
        offset = sounds_offset + len(sounds)
        sound_offsets.append(offset)
        if kind == "effect":
            sounds += simple_sound(CATEGORY_DEFAULT, index, rpc_code)
        else:
            category = CATEGORY_MUSIC if kind == "music" else CATEGORY_DEFAULT
            sounds += looping_sound(category, index, rpc_code, offset)

    cue_names_offset = sounds_offset + len(sounds)
    cue_names = bytearray()
    cue_name_offsets = []
    for name, kind, frequency in CUES:
        cue_name_offsets.append(cue_names_offset + len(cue_names))
        cue_names += name.encode("ascii") + b"\0"
    cue_name_index_offset = cue_names_offset + len(cue_names)

    out = bytearray()
    out += b"SDBK"
    out += u16(CONTENT_VERSION) + u16(XSB_TOOL_VERSION)
    out += u16(0)                            # crc (not checked by the reader)
    out += u64(0)                            # last modified
    out += u8(1)                             # platform: Windows
    out += u16(cue_count) + u16(0)           # simple cues, complex cues
    out += u16(0)
    out += u16(cue_count)                    # all cues
    out += u8(1)                             # wave banks
    out += u16(cue_count)                    # sounds
    out += u16(len(cue_names))
    out += u16(0)
    out += u32(simple_cues_offset) + u32(NONE32) + u32(cue_names_offset)
    out += u32(NONE32)
    out += u32(NONE32) + u32(NONE32)         # variation tables, transition tables: none
    out += u32(wave_bank_names_offset)
    out += u32(NONE32)                       # cue name hash table: none
    out += u32(cue_name_index_offset)
    out += u32(sounds_offset)
    out += name_field(BANK_NAME)
    assert len(out) == header_size

    out += name_field(BANK_NAME)             # the one wave bank this bank plays from
    for offset in sound_offsets:
        out += u8(0x04) + u32(offset)        # cue with a single sound
    assert len(out) == sounds_offset
    out += sounds
    out += cue_names
    for offset in cue_name_offsets:
        out += u32(offset) + u16(NONE16)
    return bytes(out)


def main():
    os.makedirs(OUT_DIR, exist_ok=True)
    xgs, rpc_code = make_xgs()
    xwb = make_xwb([wave_data(kind, frequency) for name, kind, frequency in CUES])
    xsb = make_xsb(rpc_code)
    for file_name, data in (("Sounds.xgs", xgs), ("Sounds.xwb", xwb), ("Sounds.xsb", xsb)):
        path = os.path.join(OUT_DIR, file_name)
        with open(path, "wb") as f:
            f.write(data)
        print("wrote %s (%d bytes)" % (os.path.normpath(path), len(data)))


if __name__ == "__main__":
    main()
