#!/usr/bin/env python3
"""Stand-in for the EVRAFEN Octopus device: answers the program's serial framing on a pseudo-terminal.

Usage: octopus_device.py LINK DATAFILE [--version TEXT] [--serial TEXT]
LINK is the path the terminal is linked at (for example /dev/ttyUSB0); each line of DATAFILE
is one record of the upload, its numbers (0-255) the record's bytes.
"""
import argparse
import os
import pty
import signal
import sys
import tty

DC1, DC2, DC3, DC4 = 0x11, 0x12, 0x13, 0x14
GET_VERSION, GET_SERIAL_NUMBER, SET_AUDIO_UPLOAD, SET_SERIAL_NUMBER = 0x01, 0x02, 0x08, 0x20


def frame(payload):
    checksum = 0
    for b in payload:
        checksum ^= b
    out = bytearray([DC1, DC2])
    for b in bytes(payload) + bytes([checksum]):
        out.append(b)
        if b == DC1:
            out.append(DC4)
    return bytes(out + bytes([DC1, DC3]))


def packets(fd):
    packet, inside, dc1 = bytearray(), False, False
    while True:
        try:
            data = os.read(fd, 4096)
        except OSError:
            return
        for b in data:
            if dc1:
                dc1 = False
                if b == DC2:
                    packet, inside = bytearray(), True
                elif inside and b == DC4:
                    packet.append(DC1)
                elif inside and b == DC3:
                    inside = False
                    if len(packet) > 1:
                        yield bytes(packet[:-1])
                elif b == DC1:
                    dc1 = True
                else:
                    inside = False
            elif b == DC1:
                dc1 = True
            elif inside:
                packet.append(b)


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("link")
    parser.add_argument("datafile")
    parser.add_argument("--version", default="1.0.3")
    parser.add_argument("--serial", default="OCT00042")
    args = parser.parse_args()

    master, slave = pty.openpty()
    tty.setraw(slave)
    if os.path.lexists(args.link):
        os.remove(args.link)
    os.symlink(os.ttyname(slave), args.link)
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    print("listening at", args.link, flush=True)
    try:
        for packet in packets(master):
            command = packet[0]
            print("command 0x%02x" % command, flush=True)
            if command == GET_VERSION:
                os.write(master, frame(bytes([command]) + args.version.encode("ascii")))
            elif command == GET_SERIAL_NUMBER:
                os.write(master, frame(bytes([command]) + args.serial.ljust(8).encode("ascii")[:8]))
            elif command == SET_SERIAL_NUMBER:
                args.serial = packet[1:9].decode("ascii")
                os.write(master, frame(bytes([command])))
            elif command == SET_AUDIO_UPLOAD:
                os.write(master, frame(bytes([command])))
                if packet[1:2] != b"\x01":
                    continue
                with open(args.datafile) as records:
                    for line in records:
                        if line.split():
                            os.write(master, frame(bytes([command] + [int(n) for n in line.split()])))
    finally:
        os.remove(args.link)


if __name__ == "__main__":
    main()
