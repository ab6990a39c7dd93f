#!/usr/bin/python3
"""Stands in for the web sites the program reads from and posts to: the country-file, program-list, county,
call-state and Super Check Partial download sites, the score sites and the HamDash scoreboard.
It serves the files under ROOT by the address's path, whatever host the address names, so it also answers
as the http_proxy for addresses the code names as constants. Each POST is appended to ROOT/posts.log
(path, content type, body) and answered with 200 OK.
Usage: webserver.py ROOT PORT   (listens on 127.0.0.1 only)"""
import os
import sys
import urllib.parse
from functools import partial
from http.server import SimpleHTTPRequestHandler, ThreadingHTTPServer


class Handler(SimpleHTTPRequestHandler):
    def own_path(self):
        if '://' in self.path:
            self.path = urllib.parse.urlsplit(self.path).path or '/'

    def do_GET(self):
        self.own_path()
        super().do_GET()

    def do_POST(self):
        self.own_path()
        body = self.rfile.read(int(self.headers.get('Content-Length', 0)))
        with open(os.path.join(self.directory, 'posts.log'), 'ab') as f:
            f.write(('POST %s %s\n' % (self.path, self.headers.get('Content-Type', ''))).encode() + body + b'\n')
        self.send_response(200)
        self.send_header('Content-Length', '2')
        self.end_headers()
        self.wfile.write(b'OK')

    def log_message(self, format, *args):
        pass


root, port = sys.argv[1], int(sys.argv[2])
ThreadingHTTPServer(('127.0.0.1', port), partial(Handler, directory=root)).serve_forever()
