#!/usr/bin/python3
"""Stands in for an internet time (SNTP) server: answers each request on 127.0.0.1 with this machine's time
plus OFFSET seconds, so the program's clock sync has an offset to report.
Usage: ntpserver.py OFFSET [PORT]   (PORT defaults to 123, the port the program uses; binding it needs root)"""
import socket
import struct
import sys
import time

offset = float(sys.argv[1])
port = int(sys.argv[2]) if len(sys.argv) > 2 else 123
s = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
s.bind(('127.0.0.1', port))
while True:
    request, peer = s.recvfrom(512)
    t = time.time() + offset + 2208988800
    stamp = struct.pack('!II', int(t), int((t - int(t)) * 2 ** 32))
    reply = bytes([0x1C, 1, 0, 0xEC]) + bytes(20) + request[40:48] + stamp + stamp
    s.sendto(reply, peer)
