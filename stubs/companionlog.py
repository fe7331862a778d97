#!/usr/bin/env python3
# Stand-in for the TCP API of the operator's everyday logging program (the companion log).
# Usage: companionlog.py LOGFILE [PORT]   (port default 7001, listens on 127.0.0.1 only)
# LOGFILE: comma-delimited, first line the field names, e.g. CALL,COUNTRYWORKED,BAND.
# Each request line "FIELD=value" is answered with the number of contacts whose FIELD is value.
import csv, socketserver, sys


class Handler(socketserver.StreamRequestHandler):
    def handle(self):
        for line in self.rfile:
            field, _, value = line.decode().strip().partition('=')
            with open(sys.argv[1], newline='') as f:
                n = sum(1 for r in csv.DictReader(f) if (r.get(field) or '').strip().upper() == value.upper())
            self.wfile.write(b'%d\n' % n)


socketserver.ThreadingTCPServer.allow_reuse_address = True
socketserver.ThreadingTCPServer(('127.0.0.1', int(sys.argv[2]) if len(sys.argv) > 2 else 7001), Handler).serve_forever()
