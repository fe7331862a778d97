#!/usr/bin/env python3
# Stand-in for the live scoreboard web server: accepts the score posts (form-encoded) and
# prints what each one held.
# Usage: python3 scoreboard.py [PORT]   (default 7003, on 127.0.0.1)
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qsl


class Post(BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode()
        print(" ".join(k + "=" + v for k, v in parse_qsl(body, keep_blank_values=True)), flush=True)
        self.send_response(200)
        self.end_headers()

    def log_message(self, *args):
        pass


port = int(sys.argv[1]) if len(sys.argv) > 1 else 7003
server = HTTPServer(("127.0.0.1", port), Post)
print("scoreboard on 127.0.0.1:%d" % port, flush=True)
server.serve_forever()
