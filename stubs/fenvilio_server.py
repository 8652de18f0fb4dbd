#!/usr/bin/env python3
# Stand-in for the fenvilio.net download server: an HTTP proxy serving fenvilio.example/
# that runs the command given with http_proxy set to it and exits with its status.
import http.server, os, subprocess, sys, threading

root = os.path.join(os.path.dirname(os.path.abspath(__file__)), "fenvilio.example")


class Handler(http.server.SimpleHTTPRequestHandler):
    def translate_path(self, path):
        return os.path.join(root, os.path.basename(path))


server = http.server.ThreadingHTTPServer(("127.0.0.1", 0), Handler)
threading.Thread(target=server.serve_forever, daemon=True).start()
proxy = "http://127.0.0.1:%d/" % server.server_port
sys.exit(subprocess.call(sys.argv[1:], env=dict(os.environ, http_proxy=proxy)))
