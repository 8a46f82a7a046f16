#!/usr/bin/env python3
"""Stand-in for the HTTP master server (the lobby that game servers advertise to and that
clients read the server list from), which can't be had. It keeps the advertisements in memory.

Both programs keep their own master-server URLs; point them here with the standard proxy
setting, e.g. http_proxy=http://127.0.0.1:8990 (the port is the first argument, default 8990).
  ?action=advertise&name=N&ip=I&players=P&slots=S&version=V  keeps (or renews) server I
  ?action=unadvertise&ip=I                                   drops server I
  ?action=getlist                                            one line a server: name,ip,players,slots,version
ip=auto stands for the address the request came from.
"""
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qs

servers = {}


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        query = {k: v[0] for k, v in parse_qs(urlsplit(self.path).query).items()}
        action = query.get("action", "")
        if query.get("ip") == "auto":
            query["ip"] = self.client_address[0]
        if action == "advertise" and "ip" in query:
            servers[query["ip"]] = [query.get(f, "") for f in ("name", "ip", "players", "slots", "version")]
            reply = "ok"
        elif action == "unadvertise":
            servers.pop(query.get("ip"), None)
            reply = "ok"
        elif action == "getlist":
            reply = "".join(",".join(s) + "\n" for s in servers.values())
        else:
            self.send_error(400, "unknown action")
            return
        body = reply.encode()
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, fmt, *args):
        sys.stderr.write("master server: " + fmt % args + "\n")


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8990
    ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
