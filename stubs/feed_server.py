# Stand-in for the news site's WordPress JSON API: serves the recent posts of posts.json, a page at
# a time, on 127.0.0.1. Usage: python3 feed_server.py PORT
import json, os, sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlsplit, parse_qs

with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "posts.json")) as f:
    POSTS = json.load(f)


class Feed(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        query = parse_qs(url.query)
        try:
            if url.path != "/" or query["json"] != ["get_recent_posts"]:
                raise KeyError
            count, page = int(query["count"][0]), int(query["page"][0])
        except (KeyError, ValueError):
            self.send_error(404)
            return
        body = json.dumps({"status": "ok", "posts": POSTS[(page - 1) * count:page * count]}).encode()
        self.send_response(200)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


server = HTTPServer(("127.0.0.1", int(sys.argv[1])), Feed)
print("listening on port", server.server_port, flush=True)
server.serve_forever()
