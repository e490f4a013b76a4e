# Stand-in for the translation service that GoogleTranslator calls:
#   GET /translate?text=<urlencoded>&from=en&to=tr  ->  200 text/plain (UTF-8)
# Words come from words.tsv beside this file; a sentence is translated word by word,
# unknown words kept as they are. When no word is known: 404 with an HTML error page.
# Run: /usr/bin/python3 server.py <port>   (listens on 127.0.0.1 only)
import os
import re
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlsplit

WORDS_FILE = os.path.join(os.path.dirname(os.path.abspath(__file__)), 'words.tsv')
with open(WORDS_FILE, encoding='utf-8') as f:
    WORDS = dict(line.rstrip('\n').split('\t', 1) for line in f if '\t' in line)

ERROR_PAGE = '<html><head><title>Error 404 (Not Found)</title></head><body><p>404. That\u2019s an error.</p></body></html>'


def translate(text):
    """The translation, or None when no word of the text is in the list."""
    known = False
    def one(match):
        nonlocal known
        word = WORDS.get(match.group(0).lower())
        if word is None:
            return match.group(0)
        known = True
        return word
    result = re.sub(r"[^\W\d_]+(?:'[^\W\d_]+)?", one, text)
    return result if known else None


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        text = parse_qs(url.query).get('text', [''])[0]
        result = translate(text) if url.path == '/translate' else None
        if result is None:
            self.reply(404, 'text/html; charset=utf-8', ERROR_PAGE)
        else:
            self.reply(200, 'text/plain; charset=utf-8', result)

    def reply(self, status, content_type, body):
        data = body.encode('utf-8')
        self.send_response(status)
        self.send_header('Content-Type', content_type)
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == '__main__':
    HTTPServer(('127.0.0.1', int(sys.argv[1])), Handler).serve_forever()
