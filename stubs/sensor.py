#!/usr/bin/env python3
# Stand-in for a sensor: a Modbus RTU slave on one serial path (e.g. a pty end made by
# stubs/link.sh). Holds one bank of 16-bit registers loaded from a register file:
#   <reg> <value>        one u16 register
#   <reg> f <float>      IEEE-754 float in two registers, high word first
#   <reg> u32 <int>      32-bit integer in two registers, high word first
#   # starts a comment
# The bank spans register 0 to the highest register the file fills; unfilled ones are 0.
# Answers 0x03/0x04 (read), 0x06 (write single), 0x10 (write multiple); exception 0x02 for
# a range outside the bank, 0x01 for other functions. Frames with a bad CRC or another
# address get no reply. One line per request on stdout.
# Usage: python3 stubs/sensor.py --port /tmp/ttySensor --address 1 --registers stubs/sensor.regs
import argparse
import os
import select
import struct
import termios

GAP = 0.02   # silence (s) that ends a frame whose length is not known
WAIT = 0.5   # silence (s) that drops a known request that stays incomplete


def crc16(data):
    crc = 0xFFFF
    for b in data:
        crc ^= b
        for _ in range(8):
            crc = (crc >> 1) ^ 0xA001 if crc & 1 else crc >> 1
    return crc


def with_crc(frame):
    return frame + struct.pack('<H', crc16(frame))


def load(path):
    regs = {}
    with open(path) as f:
        for line in f:
            parts = line.split('#', 1)[0].split()
            if not parts:
                continue
            reg = int(parts[0], 0)
            if len(parts) == 3 and parts[1] == 'f':
                hi, lo = struct.unpack('>HH', struct.pack('>f', float(parts[2])))
                regs[reg], regs[reg + 1] = hi, lo
            elif len(parts) == 3 and parts[1] == 'u32':
                v = int(parts[2], 0) & 0xFFFFFFFF
                regs[reg], regs[reg + 1] = v >> 16, v & 0xFFFF
            elif len(parts) == 2:
                regs[reg] = int(parts[1], 0) & 0xFFFF
            else:
                raise ValueError('bad line in %s: %s' % (path, line.strip()))
    bank = [0] * (max(regs) + 1 if regs else 0)
    for reg, v in regs.items():
        bank[reg] = v
    return bank


def raw(fd):
    a = termios.tcgetattr(fd)
    a[0] &= ~(termios.IGNBRK | termios.BRKINT | termios.PARMRK | termios.ISTRIP |
              termios.INLCR | termios.IGNCR | termios.ICRNL | termios.IXON | termios.IXOFF)
    a[1] &= ~termios.OPOST
    a[2] = (a[2] & ~(termios.CSIZE | termios.PARENB)) | termios.CS8 | termios.CREAD | termios.CLOCAL
    a[3] &= ~(termios.ECHO | termios.ECHONL | termios.ICANON | termios.ISIG | termios.IEXTEN)
    a[6][termios.VMIN], a[6][termios.VTIME] = 1, 0
    termios.tcsetattr(fd, termios.TCSANOW, a)


def frame_length(buf):
    """Length (or a lower bound) of the request at the start of buf; None for other functions."""
    if len(buf) < 2:
        return 2
    if buf[1] in (0x03, 0x04, 0x06):
        return 8
    if buf[1] == 0x10:
        return 9 + buf[6] if len(buf) >= 7 else 7
    return None


def answer(bank, req):
    """Reply frame (without CRC) to a good request, and a log text."""
    fn = req[1]
    if fn in (0x03, 0x04, 0x06, 0x10) and len(req) >= 6:
        reg, count = struct.unpack('>HH', req[2:6])
        if fn == 0x06:
            count, value = 1, count
        text = 'fn %02X reg %d count %d' % (fn, reg, count)
        if count < 1 or reg + count > len(bank):
            return req[:1] + bytes([fn | 0x80, 0x02]), text + ' -> exception 02'
        if fn in (0x03, 0x04):
            data = struct.pack('>%dH' % count, *bank[reg:reg + count])
            return req[:2] + bytes([len(data)]) + data, text + ' -> read'
        if fn == 0x06:
            bank[reg] = value
            return req[:6], text + ' -> wrote %d' % value
        bank[reg:reg + count] = struct.unpack('>%dH' % count, req[7:7 + 2 * count])
        return req[:6], text + ' -> wrote %s' % bank[reg:reg + count]
    return req[:1] + bytes([fn | 0x80, 0x01]), 'fn %02X -> exception 01' % fn


def main():
    p = argparse.ArgumentParser(description='Stand-in Modbus RTU sensor')
    p.add_argument('--port', required=True)
    p.add_argument('--address', type=int, default=1)
    p.add_argument('--registers', required=True)
    args = p.parse_args()
    bank = load(args.registers)
    fd = os.open(args.port, os.O_RDWR | os.O_NOCTTY)
    raw(fd)
    termios.tcflush(fd, termios.TCIOFLUSH)
    print('sensor on %s address %d registers 0-%d' % (args.port, args.address, len(bank) - 1), flush=True)
    buf = b''
    while True:
        timeout = None if not buf else WAIT if frame_length(buf) else GAP
        ready = select.select([fd], [], [], timeout)[0]
        if ready:
            buf += os.read(fd, 256)
            n = frame_length(buf)
            if n is None or len(buf) < n:
                continue
            req, buf = buf[:n], buf[n:]
        else:
            req, buf = buf, b''  # silence: whatever came is one frame
        if len(req) < 4 or crc16(req[:-2]) != struct.unpack('<H', req[-2:])[0]:
            print('%d bytes, bad CRC -> ignored' % len(req), flush=True)
            buf = b''
            continue
        if req[0] != args.address:
            print('address %d -> ignored' % req[0], flush=True)
            continue
        reply, text = answer(bank, req[:-2])
        os.write(fd, with_crc(reply))
        print('address %d %s' % (req[0], text), flush=True)


if __name__ == '__main__':
    main()
