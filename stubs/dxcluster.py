#!/usr/bin/env python3
# Stand-in for a DX cluster (telnet, 127.0.0.1, port argv[1] or 7373): after a login call, each
# "DX <kHz> <call> <comment>" from a client (or stdin, as SYSOP) goes to all as "DX de <login>: ...".
import socketserver, sys, threading, time

clients = []


def post(login, line):
    p = line.split(None, 3) + ['', '', '']
    if p[0].upper() == 'DX' and p[2] and p[1].replace('.', '', 1).isdigit():
        spot = 'DX de %s: %.1f %s %s %sZ' % (login, float(p[1]), p[2].upper(), p[3].strip(), time.strftime('%H%M', time.gmtime()))
        for c in list(clients):
            c.sendall((spot + '\r\n').encode())


class Client(socketserver.StreamRequestHandler):
    def handle(self):
        self.wfile.write(b'login: ')
        login = self.rfile.readline().decode().strip().upper()
        print('login', login, flush=True)
        clients.append(self.request)
        try:
            for line in self.rfile:
                post(login, line.decode())
        finally:
            clients.remove(self.request)


socketserver.ThreadingTCPServer.allow_reuse_address = socketserver.ThreadingTCPServer.daemon_threads = True
server = socketserver.ThreadingTCPServer(('127.0.0.1', int((sys.argv + ['7373'])[1])), Client)
print('listening on', server.server_address, flush=True)
threading.Thread(target=lambda: [post('SYSOP', line) for line in sys.stdin], daemon=True).start()
server.serve_forever()
