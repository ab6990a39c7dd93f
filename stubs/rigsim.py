#!/usr/bin/env python3
"""Stands in for a radio with a serial CAT port of the Kenwood/Elecraft ASCII family (hosts.md section 1).

Starts a socat pty pair: the program opens LINK (name it in RigSettings.xml <COMPORTNAME>, and run the program
with LD_PRELOAD=stubs/bin/ptyshim.so), and this radio answers on the other end, LINK.rig.
It keeps VFO A and B, mode and transmit state, answers FA; FB; MD; IF; and takes FA<11 digits>; FB...; MD<n>; TX; RX;.
Lines on stdin are taken as the same commands, as the radio's own knobs (e.g. FA00007030000; tunes to 7.030 MHz).
Every command from the program is printed on stdout.   Usage: python3 stubs/rigsim.py LINK
"""
import os
import select
import signal
import subprocess
import sys
import time

link = sys.argv[1]
far = link + ".rig"
socat = subprocess.Popen(["socat", "pty,raw,echo=0,link=" + link, "pty,raw,echo=0,link=" + far])
signal.signal(signal.SIGTERM, lambda *a: sys.exit(0))
state = {"FA": 14025000, "FB": 14025000, "MD": "3", "TX": "0"}


def command(c):
    """Applies one command (without ';') and gives the reply, or '' for a set command."""
    key, value = c[:2], c[2:]
    if key in ("FA", "FB"):
        if value:
            state[key] = int(value)
            return ""
        return "%s%011d;" % (key, state[key])
    if key == "MD":
        if value:
            state["MD"] = value
            return ""
        return "MD%s;" % state["MD"]
    if key in ("TX", "RX"):
        state["TX"] = "1" if key == "TX" else "0"
        return ""
    if key == "IF":
        return "IF%011d     +000000000%s%s0000000;" % (state["FA"], state["TX"], state["MD"])
    return "?;"


try:
    while not os.path.exists(far):
        time.sleep(0.05)
    fd = os.open(far, os.O_RDWR | os.O_NOCTTY)
    print("ready", flush=True)
    inputs = [fd, sys.stdin]
    pending = ""
    while True:
        for source in select.select(inputs, [], [])[0]:
            if source == fd:
                pending += os.read(fd, 256).decode("latin-1")
                while ";" in pending:
                    c, pending = pending.split(";", 1)
                    print(c + ";", flush=True)
                    reply = command(c.strip())
                    if reply:
                        os.write(fd, reply.encode("latin-1"))
            else:
                line = sys.stdin.readline()
                if not line:
                    inputs.remove(sys.stdin)
                for c in line.strip().split(";"):
                    if c:
                        command(c)
finally:
    socat.terminate()
