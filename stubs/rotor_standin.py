#!/usr/bin/env python3
"""Stand-in for a rotor controller (a device): PstRotator over UDP, a URC controller over UDP or
TCP, or a serial controller (ZZ9ROT, Yaesu GS-232A/B) on a pseudo-terminal. It simulates one
azimuth/elevation rotor that turns toward its last target at a few degrees a second, answers
what SkyScanner's rotor classes send, and logs each command it gets.

    python3 stubs/rotor_standin.py TYPE [PORT]

TYPE: pst, urc-udp, urc-socket (PORT, default 12000) or zz9rot, gs232a, gs232b (prints the
pseudo-terminal's device path, to pick as the COM port in Settings).
"""
import os
import re
import selectors
import socket
import sys
import time
import tty

SPEED = 5.0  # degrees a second on each axis


class Rotor:
    def __init__(self):
        self.az = self.el = 0.0
        self.target_az = self.target_el = 0.0
        self.moved = time.monotonic()

    def position(self):
        now = time.monotonic()
        step = SPEED * (now - self.moved)
        self.moved = now
        self.az += max(-step, min(step, self.target_az - self.az))
        self.el += max(-step, min(step, self.target_el - self.el))
        return self.az, self.el

    def goto(self, az, el):
        self.position()
        self.target_az, self.target_el = az, el
        log("target az %.1f el %.1f" % (az, el))


def log(text):
    print(time.strftime("%H:%M:%S"), text, flush=True)


def serve_pst(rotor, port):
    sock = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
    sock.bind(("127.0.0.1", port))
    log("PstRotator stand-in on UDP port %d, answers to port %d" % (port, port + 1))
    while True:
        data, sender = sock.recvfrom(4096)
        text = data.decode(errors="replace")
        log("got " + text)
        az = re.search(r"<AZIMUTH>([-\d.]+)</AZIMUTH>", text)
        el = re.search(r"<ELEVATION>([-\d.]+)</ELEVATION>", text)
        if az or el:
            rotor.goto(float(az.group(1)) if az else rotor.target_az, float(el.group(1)) if el else rotor.target_el)
        if "AZ?" in text:
            a, e = rotor.position()
            sock.sendto(("AZ:%.1f" % a).encode(), (sender[0], port + 1))
            sock.sendto(("EL:%.1f" % e).encode(), (sender[0], port + 1))


def serve_urc_udp(rotor, port):
    sock = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
    sock.bind(("127.0.0.1", port))
    log("URC stand-in on UDP port %d" % port)
    while True:
        data, sender = sock.recvfrom(4096)
        text = data.decode(errors="replace")
        log("got " + text.strip())
        target = re.search(r"\bAZ([-\d.]+)\s+EL([-\d.]+)", text)
        if text.startswith("SN") and target:
            rotor.goto(float(target.group(1)), float(target.group(2)))
        elif text.strip() == "POLL":
            sock.sendto(("AZ=%.1f,EL=%.1f" % rotor.position()).encode(), sender)


def serve_urc_socket(rotor, port):
    server = socket.socket(socket.AF_INET, socket.SOCK_STREAM)
    server.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    server.bind(("127.0.0.1", port))
    server.listen()
    log("URC stand-in on TCP port %d" % port)
    selector = selectors.DefaultSelector()
    selector.register(server, selectors.EVENT_READ)
    buffers = {}
    while True:
        for key, _ in selector.select():
            if key.fileobj is server:
                client, address = server.accept()
                log("connection from %s:%d" % address)
                selector.register(client, selectors.EVENT_READ)
                buffers[client] = ""
                continue
            client = key.fileobj
            data = client.recv(4096)
            if not data:
                log("connection closed")
                selector.unregister(client)
                client.close()
                del buffers[client]
                continue
            buffers[client] += data.decode(errors="replace")
            *commands, buffers[client] = re.split(r"[\r\n]", buffers[client])
            for command in filter(None, commands):
                log("got " + command)
                target = re.match(r'\{"GOTO":\[([-\d.]+),([-\d.]+)\]\}', command)
                if target:
                    rotor.goto(float(target.group(1)), float(target.group(2)))
                elif command == '{"POLL"}':
                    client.sendall(('{"AZ":%.2f,"EL":%.2f}' % rotor.position()).encode())


def serve_serial(rotor, kind):
    master, slave = os.openpty()
    tty.setraw(slave)
    log("%s stand-in on serial device %s" % (kind, os.ttyname(slave)))
    print(os.ttyname(slave), flush=True)
    received = ""
    while True:
        try:
            data = os.read(master, 1024)
        except OSError:
            # the program closed the device: wait until it opens it again
            time.sleep(0.2)
            continue
        received += data.decode(errors="replace")
        if kind == "zz9rot":
            # Commands have no terminator: ?o, ?p, or !d/!e/!f and four digits
            while True:
                command = re.match(r"\?o|\?p|![def]\d{4}", received)
                if command:
                    received = received[command.end():]
                    answer_zz9rot(rotor, master, command.group(0))
                elif re.fullmatch(r"\??|![def]?\d{0,3}", received):
                    break
                else:
                    received = received[1:]
        else:
            *commands, received = received.split("\r")
            for command in filter(None, (c.strip() for c in commands)):
                answer_gs232(rotor, master, kind, command)


def answer_zz9rot(rotor, master, command):
    log("got " + command)
    if command == "?o":
        os.write(master, ("%04d" % round(rotor.position()[0] * 10)).encode())
    elif command == "?p":
        os.write(master, ("%04d" % round(900 + rotor.position()[1] * 10)).encode())
    elif command.startswith("!e"):
        rotor.goto(int(command[2:]) / 10.0, rotor.target_el)
    elif command.startswith("!f"):
        rotor.goto(rotor.target_az, int(command[2:]) / 10.0)


def answer_gs232(rotor, master, kind, command):
    log("got " + command)
    target = re.fullmatch(r"W(\d{3}) (\d{3})", command)
    if target:
        rotor.goto(float(target.group(1)), float(target.group(2)))
    elif command == "C2":
        az, el = (round(v) for v in rotor.position())
        reply = "+0%03d+0%03d" % (az, el) if kind == "gs232a" else "AZ=%03d  EL=%03d" % (az, el)
        os.write(master, (reply + "\r\n").encode())


def main():
    kinds = ("pst", "urc-udp", "urc-socket", "zz9rot", "gs232a", "gs232b")
    if len(sys.argv) < 2 or sys.argv[1] not in kinds:
        sys.exit("usage: rotor_standin.py {%s} [PORT]" % "|".join(kinds))
    kind = sys.argv[1]
    port = int(sys.argv[2]) if len(sys.argv) > 2 else 12000
    rotor = Rotor()
    try:
        if kind == "pst":
            serve_pst(rotor, port)
        elif kind == "urc-udp":
            serve_urc_udp(rotor, port)
        elif kind == "urc-socket":
            serve_urc_socket(rotor, port)
        else:
            serve_serial(rotor, kind)
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
