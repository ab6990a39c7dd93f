#!/usr/bin/env python3
"""Stands in for a DX cluster node (telnet) on 127.0.0.1, for the program's DX spotting window.

    python3 stubs/dxcluster.py [port]      (port 0 or none: any free port)

Prints "PORT <n>" first. A client is asked for its call ("login: "), then sends commands:
  DX <kHz> <call> [comment]   posts a spot from the client's call
  SH/DX [n] (SHOW/DX)         lists the last n spots (10), newest first, in the SHOW/DX columns
  BYE (QUIT)                  closes the connection
Each line on standard input "<spotter> <kHz> <call> [comment]" posts a spot from that spotter.
Every spot goes to every logged-in client as a "DX de" line and is printed as "SPOT <line>".
Every line a client sends is printed as "RECV <call>: <line>".
"""
import socket
import sys
import threading
import time

spots = []
clients = {}
lock = threading.Lock()


def out(text):
    print(text, flush=True)


def dx_de(spotter, khz, call, comment, hhmm):
    line = "DX de " + spotter + ":"
    line += khz.rjust(max(24 - len(line), len(khz) + 1))
    line = line.ljust(26) + call
    line = line.ljust(max(39, len(line) + 1)) + comment
    return line.ljust(max(70, len(line) + 1)) + hhmm + "Z"


def show_dx(spotter, khz, call, comment, hhmm, date):
    return khz.rjust(8) + "  " + call.ljust(12) + " " + date.rjust(11) + hhmm + "Z  " + comment[:25].ljust(25) + " <" + spotter + ">"


def post(spotter, words):
    if len(words) < 2:
        return
    try:
        khz = "%.1f" % float(words[0])
    except ValueError:
        return
    now = time.gmtime()
    spot = (spotter, khz, words[1].upper(), " ".join(words[2:]), time.strftime("%H%M", now), time.strftime("%d-%b-%Y", now))
    with lock:
        spots.append(spot)
        targets = list(clients.items())
    out("SPOT " + dx_de(*spot[:5]))
    for conn, _ in targets:
        send(conn, dx_de(*spot[:5]))


def send(conn, text, end="\r\n"):
    try:
        conn.sendall((text + end).encode("ascii", "replace"))
    except OSError:
        pass


def serve(conn):
    call = ""
    buf = b""
    send(conn, "login: ", "")
    try:
        while True:
            data = conn.recv(1024)
            if not data:
                break
            buf += data
            while b"\n" in buf:
                raw, buf = buf.split(b"\n", 1)
                line = raw.decode("ascii", "replace").strip()
                out("RECV " + (call or "?") + ": " + line)
                if not call:
                    if line:
                        call = line.upper()
                        with lock:
                            clients[conn] = call
                        send(conn, "Hello " + call + ", this is the DX cluster stand-in")
                        send(conn, call + " de STUB >")
                    continue
                words = line.split()
                cmd = words[0].upper() if words else ""
                if cmd in ("BYE", "QUIT"):
                    return
                if cmd == "DX":
                    post(call, words[1:])
                elif cmd.startswith("SH") and cmd.endswith("/DX"):
                    count = int(words[1]) if len(words) > 1 and words[1].isdigit() else 10
                    with lock:
                        listing = spots[-count:][::-1]
                    for spot in listing:
                        send(conn, show_dx(*spot))
                send(conn, call + " de STUB >")
    except OSError:
        pass
    finally:
        with lock:
            clients.pop(conn, None)
        conn.close()


def accept(server):
    while True:
        conn, _ = server.accept()
        threading.Thread(target=serve, args=(conn,), daemon=True).start()


def main():
    server = socket.socket()
    server.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    server.bind(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 0))
    server.listen()
    out("PORT %d" % server.getsockname()[1])
    threading.Thread(target=accept, args=(server,), daemon=True).start()
    for line in sys.stdin:
        words = line.split()
        if words:
            post(words[0].upper(), words[1:])


if __name__ == "__main__":
    main()
