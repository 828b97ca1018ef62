#!/usr/bin/env python3
"""Stand-in for the device: the receiving end of the firmware update, run by socat on the other end
of the virtual serial line (stubs/start, and the tests). It reads what the tool writes on standard
input and answers on standard output. ESC starts a new transfer and is answered with NAK; each
132-byte frame (SOH, block number, 255 minus it, 128 data bytes, 8-bit sum of the data) is answered
with ACK when all of it is right and with NAK when not; EOT is answered with ACK and writes the
image received so far to the file named on the command line."""
import os
import sys

ESC, SOH, EOT, ACK, NAK = 0x1B, 0x01, 0x04, 0x06, 0x15


def answer(byte):
    os.write(1, bytes([byte]))


def main():
    image_path = sys.argv[1]
    image = bytearray()
    block = 1
    pending = bytearray()
    while True:
        data = os.read(0, 4096)
        if not data:
            return
        pending += data
        while pending:
            if pending[0] == SOH:
                if len(pending) < 132:
                    break
                frame, pending = pending[:132], pending[132:]
                payload = frame[3:131]
                if (frame[1] == block % 256 and frame[2] == 255 - frame[1]
                        and frame[131] == sum(payload) % 256):
                    image += payload
                    block += 1
                    answer(ACK)
                else:
                    answer(NAK)
                continue
            byte = pending.pop(0)
            if byte == ESC:
                image = bytearray()
                block = 1
                answer(NAK)
            elif byte == EOT:
                with open(image_path, 'wb') as f:
                    f.write(image)
                answer(ACK)


main()
