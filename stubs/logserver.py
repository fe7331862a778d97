#!/usr/bin/env python3
# Stand-in for the TCP log server of networked logging; a contact is one log-file line. Keeps
# the contacts it receives, sends them all to a client that connects, and each new one to every
# client (the sender's echo included).
# Usage: python3 logserver.py [PORT]   (default 7002, on 127.0.0.1)
import socketserver, sys, threading

lines, clients, lock = [], [], threading.Lock()


class Client(socketserver.StreamRequestHandler):
    def handle(self):
        with lock:
            for line in lines:
                self.wfile.write(line)
            clients.append(self.wfile)
        try:
            for line in self.rfile:
                print(line.decode().strip(), flush=True)
                with lock:
                    lines.append(line)
                    for c in clients:
                        try:
                            c.write(line)
                        except OSError:
                            pass
        finally:
            with lock:
                clients.remove(self.wfile)


port = int(sys.argv[1]) if len(sys.argv) > 1 else 7002
socketserver.ThreadingTCPServer.allow_reuse_address = True
socketserver.ThreadingTCPServer.daemon_threads = True
server = socketserver.ThreadingTCPServer(("127.0.0.1", port), Client)
print("log server on 127.0.0.1:%d" % port, flush=True)
server.serve_forever()
