#!/usr/bin/env python3
"""Stand-in for a whois registry (RFC 3912, TCP port 43) used by the geolocation locators.

It answers a query (an IPv4 address) with the registry's header comments and the block of its data
file whose range holds the address, or with a "no entries found" comment. A data file holds blocks
separated by blank lines; the first block holds the header comments, and each other block's range
is its first "inetnum:" or "NetRange:" line ("a.b.c.d - e.f.g.h", "a.b.c.d/n" or "a.b/n").
"""
import argparse
import ipaddress
import socketserver


def parse_range(value):
    value = value.strip()
    if "-" in value:
        first, last = (ipaddress.IPv4Address(x.strip()) for x in value.split("-", 1))
        return first, last
    address, bits = value.split("/")
    parts = address.split(".")
    network = ipaddress.IPv4Network(".".join(parts + ["0"] * (4 - len(parts))) + "/" + bits)
    return network.network_address, network.broadcast_address


def load(path):
    with open(path, encoding="utf-8") as f:
        blocks = [b.strip("\n") for b in f.read().split("\n\n") if b.strip()]
    header, entries = blocks[0], []
    for block in blocks[1:]:
        for line in block.splitlines():
            key, _, value = line.partition(":")
            if key.strip().lower() in ("inetnum", "netrange"):
                entries.append((parse_range(value), block))
                break
    return header, entries


def answer(header, entries, query):
    try:
        address = ipaddress.IPv4Address(query.strip())
    except ValueError:
        return header + "\n\n%ERROR:101: no entries found\n"
    for (first, last), block in entries:
        if first <= address <= last:
            return header + "\n\n" + block + "\n"
    return header + "\n\n%ERROR:101: no entries found\n"


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("--bind", default="127.0.0.1")
    parser.add_argument("--port", type=int, default=43)
    parser.add_argument("--data", required=True)
    args = parser.parse_args()
    header, entries = load(args.data)

    class Handler(socketserver.StreamRequestHandler):
        def handle(self):
            query = self.rfile.readline().decode("ascii", "replace")
            self.wfile.write(answer(header, entries, query).encode("utf-8"))

    socketserver.ThreadingTCPServer.allow_reuse_address = True
    with socketserver.ThreadingTCPServer((args.bind, args.port), Handler) as server:
        server.serve_forever()


if __name__ == "__main__":
    main()
