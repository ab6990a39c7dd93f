#!/usr/bin/env python3
"""Stands in for a Winkeyer (serial CW keyer, 1200 baud) on the far end of a pty pair (socat).
It answers the host-open and echo commands, keeps the speed the host sets (speed 0 = the speed pot),
"sends" the text it is given at that speed: status 0xC4 (busy) first, each character echoed once its
Morse time has passed, 0xC0 (idle) when the buffer is empty. Clear (0x0A) empties the buffer.
Every character sent is appended to LOGFILE.
Usage: winkeyer.py PTY LOGFILE [POT_WPM]"""
import os, sys, termios, threading, time, tty

MORSE = {'A': '.-', 'B': '-...', 'C': '-.-.', 'D': '-..', 'E': '.', 'F': '..-.', 'G': '--.', 'H': '....', 'I': '..',
         'J': '.---', 'K': '-.-', 'L': '.-..', 'M': '--', 'N': '-.', 'O': '---', 'P': '.--.', 'Q': '--.-', 'R': '.-.',
         'S': '...', 'T': '-', 'U': '..-', 'V': '...-', 'W': '.--', 'X': '-..-', 'Y': '-.--', 'Z': '--..',
         '0': '-----', '1': '.----', '2': '..---', '3': '...--', '4': '....-', '5': '.....', '6': '-....',
         '7': '--...', '8': '---..', '9': '----.', '/': '-..-.', '?': '..--..', '.': '.-.-.-', ',': '--..--',
         '=': '-...-', '-': '-....-'}
# parameter bytes that follow each command byte 0x01..0x1F
PARAMS = {0x01: 1, 0x02: 1, 0x03: 1, 0x04: 2, 0x05: 3, 0x06: 1, 0x09: 1, 0x0B: 1, 0x0C: 1, 0x0D: 1, 0x0E: 1,
          0x0F: 15, 0x10: 1, 0x11: 1, 0x12: 1, 0x14: 1, 0x16: 1, 0x17: 1, 0x18: 1, 0x19: 1, 0x1A: 1, 0x1B: 2,
          0x1C: 1, 0x1D: 1, 0x1E: 1}

fd = os.open(sys.argv[1], os.O_RDWR | os.O_NOCTTY)
tty.setraw(fd, termios.TCSANOW)  # keeps what the host sent before this start
log = open(sys.argv[2], 'a')
pot = int(sys.argv[3]) if len(sys.argv) > 3 else 20
wpm_min, speed = 5, 0
buffer = []  # characters, or ('speed', n) for a buffered speed change
lock = threading.Condition()


def units(ch):
    if ch == ' ':
        return 4  # with the 3 after the last character, a 7-unit word space
    code = MORSE.get(ch.upper(), '')
    return sum(1 if e == '.' else 3 for e in code) + len(code) - 1 + 3 if code else 0


def sender():
    global speed
    busy = False
    while True:
        with lock:
            while not buffer:
                if busy:
                    os.write(fd, bytes([0xC0]))
                    busy = False
                lock.wait()
            item = buffer.pop(0)
            if not busy:
                os.write(fd, bytes([0xC4]))
                busy = True
        if isinstance(item, tuple):
            speed = item[1]
            continue
        time.sleep(units(item) * 1.2 / (speed or pot))
        with lock:
            os.write(fd, item.encode('latin-1'))
        log.write(item)
        log.flush()


threading.Thread(target=sender, daemon=True).start()


def read():
    try:
        b = os.read(fd, 1)
    except OSError:
        b = b''
    if not b:
        sys.exit(0)
    return b[0]


while True:
    c = read()
    if c == 0x00:
        sub = read()
        if sub == 0x02:
            os.write(fd, bytes([23]))  # host open: the version, 2.3
        elif sub == 0x04:
            os.write(fd, bytes([read()]))  # echo test
    elif c == 0x02:
        speed = read()
    elif c == 0x05:
        wpm_min = read()
        read(), read()
    elif c == 0x07:
        os.write(fd, bytes([0x80 | (pot - wpm_min)]))
    elif c == 0x0A:
        with lock:
            buffer.clear()
    elif c == 0x0F:
        params = [read() for _ in range(15)]
        speed, wpm_min = params[1], params[6]
    elif c == 0x15:
        with lock:
            os.write(fd, bytes([0xC4 if buffer else 0xC0]))
    elif c == 0x1C:
        with lock:
            buffer.append(('speed', read()))
            lock.notify()
    elif c in PARAMS:
        for _ in range(PARAMS[c]):
            read()
    elif c >= 0x20:
        with lock:
            buffer.append(chr(c))
            lock.notify()
