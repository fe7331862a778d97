#!/usr/bin/env python3
# Stand-in for a DX cluster node (telnet-style text over TCP, 127.0.0.1 only).
# Asks each client for its login call, then sends every spot to all logged-in clients as
# "DX de <login>: <kHz> <call> <comment> <HHMM>Z". A spot is a "DX <kHz> <call> <comment>" line
# from a client, or typed on standard input (spotted by SYSOP).
# Usage: python3 stubs/dxcluster.py [port]   (default 7373)
import socketserver, sys, threading, time

clients = []
lock = threading.Lock()


def post(login, line):
    p = line.split(None, 3)
    try:
        khz, call = float(p[1]), p[2].upper()
    except (IndexError, ValueError):
        return False
    if p[0].upper() != 'DX':
        return False
    spot = 'DX de %s: %.1f %s %s %sZ' % (login, khz, call, p[3].strip() if len(p) > 3 else '', time.strftime('%H%M', time.gmtime()))
    print(spot, flush=True)
    with lock:
        for c in clients:
            try:
                c.sendall((spot + '\r\n').encode())
            except OSError:
                pass
    return True


class Client(socketserver.StreamRequestHandler):
    def handle(self):
        self.wfile.write(b'DX cluster stand-in\r\nlogin: ')
        login = self.rfile.readline().decode(errors='replace').strip().upper()
        if not login:
            return
        print('login', login, flush=True)
        prompt = ('%s de DXCLUSTER >\r\n' % login).encode()
        self.wfile.write(b'Hello ' + prompt)
        with lock:
            clients.append(self.request)
        try:
            for raw in self.rfile:
                if not post(login, raw.decode(errors='replace')):
                    self.wfile.write(prompt)
        finally:
            with lock:
                clients.remove(self.request)


if __name__ == '__main__':
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 7373
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    socketserver.ThreadingTCPServer.daemon_threads = True
    server = socketserver.ThreadingTCPServer(('127.0.0.1', port), Client)
    print('DX cluster stand-in on 127.0.0.1:%d' % port, flush=True)
    threading.Thread(target=lambda: [post('SYSOP', line) for line in sys.stdin], daemon=True).start()
    server.serve_forever()
