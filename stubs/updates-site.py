# Stand-in for the game's public updates site, which can't be reached here. The program reaches
# it through http_proxy=http://127.0.0.1:PORT, and every GET, whatever its address, is answered
# with the page file read afresh, so editing that file changes the versions the program sees.
# Usage: python3 updates-site.py PORT PAGE_FILE
import http.server
import sys

port, page = int(sys.argv[1]), sys.argv[2]


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        with open(page, "rb") as f:
            body = f.read()
        self.send_response(200)
        self.send_header("Content-Type", "text/html; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


http.server.ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
