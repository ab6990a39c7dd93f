#!/usr/bin/env python3
# Stands in for WSJT-X's UDP message server side: it sends the QDataStream messages the program's WSJT.cs reads
# (Heartbeat, Status, Decode, Clear, QSOLogged, Close) to the program's address and port, and prints the replies
# the program sends back to it (Heartbeat, HighlightCallsignIn, Configure, ...), one line each.
#
#   python3 stubs/wsjtx_peer.py HOST PORT STEP...
#     hb                                          Heartbeat
#     status:DIALHZ:MODE:DXCALL[:DXGRID]          Status
#     decode:MESSAGE                              Decode (new, snr -12, dt 0.1, df 1200)
#     logged:CALL:GRID:TXHZ:MODE:RSTSENT:RSTRCVD  QSOLogged (time on 1 min ago, time off now, UTC)
#     clear | close                               Clear (type 3) | Close (type 6)
#     wait:SECONDS                                read and print replies for that long
import datetime
import socket
import struct
import sys

MAGIC = 0xADBCCBDA
ID = "WSJT-X"
TYPES = {0: "HEARTBEAT", 1: "STATUS", 2: "DECODE", 3: "CLEAR", 4: "REPLY", 5: "QSOLOGGED", 6: "CLOSE", 7: "REPLAY",
         8: "HALTTX", 9: "FREETEXT", 10: "WSPRDECODE", 11: "LOCATION", 12: "LOGGEDADIF", 13: "HIGHLIGHT",
         14: "SWITCHCONFIGURATION", 15: "CONFIGURE"}


def u32(v):
    return struct.pack(">I", v)


def utf8(s):
    b = s.encode("utf-8")
    return u32(len(b)) + b


def boolean(v):
    return b"\x01" if v else b"\x00"


def qdatetime(t):
    # Julian day number, milliseconds since midnight, time spec 1 = UTC
    ms = ((t.hour * 60 + t.minute) * 60 + t.second) * 1000 + t.microsecond // 1000
    return struct.pack(">qIB", t.toordinal() + 1721425, ms, 1)


def message(kind, body=b""):
    return u32(MAGIC) + u32(2) + u32(kind) + utf8(ID) + body


def build(step):
    parts = step.split(":")
    name = parts[0]
    if name == "hb":
        return message(0, u32(3) + utf8("2.6.1") + utf8("stand-in"))
    if name == "status":
        dial, mode, dx = int(parts[1]), parts[2], parts[3]
        grid = parts[4] if len(parts) > 4 else ""
        body = (struct.pack(">Q", dial) + utf8(mode) + utf8(dx) + utf8("-10") + utf8(mode) + boolean(False) +
                boolean(False) + boolean(False) + u32(1200) + u32(1500) + utf8("K0DE") + utf8("EN10") + utf8(grid) +
                boolean(False) + utf8("") + boolean(False) + b"\x00" + u32(0) + u32(15) + utf8("Default") + utf8(""))
        return message(1, body)
    if name == "decode":
        now = datetime.datetime.utcnow()
        ms = ((now.hour * 60 + now.minute) * 60 + now.second // 15 * 15) * 1000
        body = (boolean(True) + u32(ms) + struct.pack(">i", -12) + struct.pack(">d", 0.1) + u32(1200) + utf8("~") +
                utf8(":".join(parts[1:])) + boolean(False) + boolean(False))
        return message(2, body)
    if name == "logged":
        call, grid, txhz, mode, rsts, rstr = parts[1:7]
        off = datetime.datetime.utcnow().replace(microsecond=0)
        on = off - datetime.timedelta(minutes=1)
        body = (qdatetime(off) + utf8(call) + utf8(grid) + struct.pack(">Q", int(txhz)) + utf8(mode) + utf8(rsts) +
                utf8(rstr) + utf8("") + utf8("") + utf8("") + qdatetime(on) + utf8("K0DE") + utf8("K0DE") +
                utf8("EN10") + utf8("") + utf8("") + utf8(""))
        return message(5, body)
    if name == "clear":
        return message(3, b"\x00")
    if name == "close":
        return message(6)
    raise SystemExit("unknown step " + step)


def read_utf8(data, pos):
    (n,) = struct.unpack_from(">I", data, pos)
    pos += 4
    if n == 0xFFFFFFFF:
        return "", pos
    return data[pos:pos + n].decode("utf-8", "replace"), pos + n


def describe(data):
    magic, schema, kind = struct.unpack_from(">III", data, 0)
    if magic != MAGIC:
        return "NOT-WSJT " + data.hex()
    sender, pos = read_utf8(data, 12)
    text = "%s schema=%d id=%s" % (TYPES.get(kind, str(kind)), schema, sender)
    if kind == 0:
        (maxschema,) = struct.unpack_from(">I", data, pos)
        version, pos = read_utf8(data, pos + 4)
        text += " maxSchema=%d version=%s" % (maxschema, version)
    elif kind == 13:
        call, pos = read_utf8(data, pos)
        colors = []
        for _ in range(2):
            if pos + 11 <= len(data):
                # QColor as WSJT.cs writes it: spec byte, then alpha, red, green, blue, pad in host (little-endian) order
                spec, _a, r, g, b, _p = struct.unpack_from("<BHHHHH", data, pos)
                colors.append("%d,%d,%d" % (r, g, b))
                pos += 11
        text += " call=%s background=%s foreground=%s" % (call, colors[0] if colors else "", colors[1] if len(colors) > 1 else "")
    elif kind == 15:
        mode, pos = read_utf8(data, pos)
        text += " mode=%s" % mode
    return text


def main():
    host, port = sys.argv[1], int(sys.argv[2])
    sock = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
    sock.bind(("127.0.0.1", 0))
    for step in sys.argv[3:]:
        if step.startswith("wait:"):
            sock.settimeout(float(step[5:]))
            try:
                while True:
                    data, _ = sock.recvfrom(65536)
                    print("<< " + describe(data), flush=True)
            except socket.timeout:
                pass
        else:
            sock.sendto(build(step), (host, port))
            print(">> " + step, flush=True)


if __name__ == "__main__":
    main()
