# Stand-in for the outside web servers (catalogue lookup, covers, error-report address) and an HTTP proxy: a small
# HTTP server on 127.0.0.1 (python3's http.server). GET serves files under the document folder; a path with a query is
# served from the file named "path?query" when it exists, else from "path". As a proxy: a request with an absolute URI
# (as a client sends it to a proxy) is answered from the same files whatever its host; nothing is ever sent on.
# POST stores each request (path, headers, body) as a numbered file in the posts folder and answers "OK".
# Every request is logged as "METHOD direct|proxy PATH" to the log file. Started by start.sh.
import os, sys, threading, urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

root, port, posts, logfile = sys.argv[1], int(sys.argv[2]), sys.argv[3], sys.argv[4]
lock = threading.Lock()

class Handler(BaseHTTPRequestHandler):
    def target(self):
        via = "direct"
        path = self.path
        if "://" in path:
            u = urllib.parse.urlsplit(path)
            via, path = "proxy", urllib.parse.urlunsplit(("", "", u.path or "/", u.query, ""))
        with lock, open(logfile, "a") as f:
            f.write("%s %s %s\n" % (self.command, via, path))
        return path, via

    def answer(self, code, body, ctype="application/octet-stream"):
        self.send_response(code)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(body)))
        self.send_header("Connection", "close")
        self.end_headers()
        if self.command != "HEAD":
            self.wfile.write(body)

    def do_GET(self):
        path, via = self.target()
        p, _, q = path.partition("?")
        rel = urllib.parse.unquote(p).lstrip("/")
        names = ([rel + "?" + urllib.parse.unquote(q)] if q else []) + [rel]
        for n in names:
            full = os.path.realpath(os.path.join(root, n))
            if full.startswith(os.path.realpath(root) + os.sep) and os.path.isfile(full):
                with open(full, "rb") as f:
                    return self.answer(200, f.read(), "image/jpeg" if full.lower().endswith(".jpg") else "text/plain")
        self.answer(404, b"not found", "text/plain")

    do_HEAD = do_GET

    def do_POST(self):
        path, via = self.target()
        body = self.rfile.read(int(self.headers.get("Content-Length") or 0))
        with lock:
            n = len(os.listdir(posts)) + 1
            with open(os.path.join(posts, "%04d.txt" % n), "wb") as f:
                f.write(("POST %s\r\n%s\r\n" % (path, self.headers)).encode("latin-1", "replace") + body)
        self.answer(200, b"OK", "text/plain")

    def log_message(self, *args):
        pass

ThreadingHTTPServer.daemon_threads = True
srv = ThreadingHTTPServer(("127.0.0.1", port), Handler)
print("http listening on 127.0.0.1:%d" % port, flush=True)
srv.serve_forever()
