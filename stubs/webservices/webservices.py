#!/usr/bin/env python3
"""Stand-in for the web hosts the program calls, on loopback HTTP (Python 3, standard library only):

- DeepL (DeepLTranslater):  GET  /v1/translate?text=&source_lang=&target_lang=&auth_key=&preserve_formatting=&split_sentences=
  reply {"translations":[{"detected_source_language":"DE","text":"..."}]}, or an error status with {"message":"..."}:
  403 wrong auth_key, 400 bad request (no text, language not served), 413 text longer than --max-chars,
  429 more than --rate requests in one second, 456 character quota (--quota) used up.
- Google (GoogleTranslater): GET /language/translate/v2?key=&source=&target=&q=&callback=
  JSONP reply callback({"data": {"translations": [{"translatedText": "..."}]}}), errors as JSONP too (status 200):
  "API key not valid" (wrong key), "Daily Limit Exceeded" (quota used up), reason "invalid" (too long, language).
- Microsoft (MicrosoftTranslater): GET /V1/Http.svc/GetLanguages?appId= (one code a line),
  POST /V1/Http.svc/Translate?appId=&from=&to= with a text/plain body, plain-text reply; 400 for a wrong appId.
- Update server (UpdateCheck, the client's dictionary check): GET of any other path gives the version file
  <version><lastversion/><downloadurl/><downloadtext/><de_DE/><en_GB/></version> for --version.

Translations are computed from the request: word by word through the small glossary below (case kept); words it
lacks stay as they are; HTML entities (&amp; ...) pass unchanged.

    python3 stubs/webservices/webservices.py --port 18477 --key KEY [--appid YOUR_APP_ID] [--version 9.9.0.0]
        [--max-chars 1000] [--quota 100000] [--rate 20]

Stop it with Ctrl+C or by ending its process. Point the program at it with the appSettings of its .config
(DeepLBaseAddress, GoogleBaseAddress, MicrosoftBaseAddress, UpdateBaseAddress = http://127.0.0.1:PORT).
"""
import argparse, json, re, threading, time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qs

LANGS = ["en", "de", "fr", "es", "it", "nl", "pl"]
GLOSSARY = [
    {"en": "hello", "de": "hallo", "fr": "bonjour", "es": "hola", "it": "ciao", "nl": "hallo", "pl": "witaj"},
    {"en": "world", "de": "welt", "fr": "monde", "es": "mundo", "it": "mondo", "nl": "wereld", "pl": "świat"},
    {"en": "pump", "de": "pumpe", "fr": "pompe", "es": "bomba", "it": "pompa", "nl": "pomp", "pl": "pompa"},
    {"en": "valve", "de": "ventil", "fr": "vanne", "es": "válvula", "it": "valvola", "nl": "klep", "pl": "zawór"},
    {"en": "open", "de": "offen", "fr": "ouvert", "es": "abierto", "it": "aperto", "nl": "open", "pl": "otwarty"},
    {"en": "closed", "de": "geschlossen", "fr": "fermé", "es": "cerrado", "it": "chiuso", "nl": "gesloten", "pl": "zamknięty"},
    {"en": "error", "de": "fehler", "fr": "erreur", "es": "error", "it": "errore", "nl": "fout", "pl": "błąd",
     "zh-cn": "错误", "zh-tw": "錯誤"},
    {"en": "motor", "de": "motor", "fr": "moteur", "es": "motor", "it": "motore", "nl": "motor", "pl": "silnik"},
]
TOKEN = re.compile(r"&#?\w+;|\w+", re.UNICODE)


def lang(code):
    """glossary key of a language code: 2 letters, but Chinese Simplified (zh, zh-CN) and Traditional (zh-TW)"""
    c = code.lower()
    return ("zh-tw" if c in ("zh-tw", "zh-hant", "zh-cht") else "zh-cn") if c.startswith("zh") else c[:2]


def translate(text, src, tgt):
    src, tgt = lang(src), lang(tgt)

    def word(m):
        w = m.group(0)
        if w.startswith("&"):
            return w
        for e in GLOSSARY:
            if e.get(src) == w.lower() and tgt in e:
                t = e[tgt]
                return t.upper() if w.isupper() and len(w) > 1 else t.capitalize() if w[0].isupper() else t
        return w
    return TOKEN.sub(word, text)


class Limits:
    def __init__(self, a):
        self.a, self.used, self.times, self.lock = a, 0, [], threading.Lock()

    def too_many(self):
        with self.lock:
            now = time.time()
            self.times = [t for t in self.times if now - t < 1.0] + [now]
            return len(self.times) > self.a.rate

    def take(self, n):
        with self.lock:
            if self.used + n > self.a.quota:
                return False
            self.used += n
            return True


def google_error(code, reason, message):
    return json.dumps({"error": {"errors": [{"domain": "global", "reason": reason, "message": message}],
                                 "code": code, "message": message}}, indent=1, ensure_ascii=False)


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def reply(self, status, body, ctype="application/json", reason=None):
        data = body.encode("utf-8")
        self.send_response(status, reason)
        self.send_header("Content-Type", ctype + "; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_GET(self):
        self.route(None)

    def do_POST(self):
        n = int(self.headers.get("Content-Length") or 0)
        self.route(self.rfile.read(n).decode("utf-8"))

    def route(self, body):
        u = urlsplit(self.path)
        q = {k: v[0] for k, v in parse_qs(u.query, keep_blank_values=True).items()}
        p = u.path.rstrip("/")
        if p == "/v1/translate":
            self.deepl(q)
        elif p == "/language/translate/v2":
            self.google(q)
        elif p == "/V1/Http.svc/GetLanguages":
            self.ms_languages(q)
        elif p == "/V1/Http.svc/Translate" and body is not None:
            self.ms_translate(q, body)
        elif body is None:
            self.version()
        else:
            self.reply(404, "not found", "text/plain")

    def deepl(self, q):
        a, lim = self.server.args, self.server.limits
        text, src, tgt = q.get("text", ""), q.get("source_lang", ""), q.get("target_lang", "")
        if q.get("auth_key") != a.key:
            return self.reply(403, json.dumps({"message": "Wrong auth_key"}))
        if lim.too_many():
            return self.reply(429, json.dumps({"message": "Too many requests"}))
        if not text or tgt.lower() not in LANGS or (src and src.lower() not in LANGS):
            return self.reply(400, json.dumps({"message": "Bad request"}))
        if len(text) > a.max_chars:
            return self.reply(413, json.dumps({"message": "Request Entity Too Large"}))
        if not lim.take(len(text)):
            return self.reply(456, json.dumps({"message": "Quota exceeded"}), reason="Quota Exceeded")
        out = {"translations": [{"detected_source_language": (src or "EN").upper(), "text": translate(text, src or "en", tgt)}]}
        self.reply(200, json.dumps(out, separators=(",", ":"), ensure_ascii=False))

    def google(self, q):
        a, lim = self.server.args, self.server.limits
        cb, text, src, tgt = q.get("callback", ""), q.get("q", ""), q.get("source", ""), q.get("target", "")
        if q.get("key") != a.key:
            body = google_error(400, "keyInvalid", "API key not valid. Please pass a valid API key.")
        elif len(text) > a.max_chars:
            body = google_error(400, "invalid", "Text too long")
        elif lang(tgt)[:2] not in LANGS + ["zh"] or lang(src)[:2] not in LANGS + ["zh"]:
            body = google_error(400, "invalid", "Invalid Value")
        elif not lim.take(len(text)):
            body = google_error(403, "dailyLimitExceeded", "Daily Limit Exceeded")
        else:
            body = json.dumps({"data": {"translations": [{"translatedText": translate(text, src, tgt)}]}},
                              indent=1, ensure_ascii=False)
        self.reply(200, "// API callback\n%s(%s);" % (cb, body) if cb else body, "text/javascript")

    def ms_languages(self, q):
        if q.get("appId") != self.server.args.appid:
            return self.reply(400, "ArgumentException: Invalid appId", "text/plain")
        self.reply(200, "\r\n".join(LANGS), "text/plain")

    def ms_translate(self, q, body):
        a = self.server.args
        if q.get("appId") != a.appid:
            return self.reply(400, "ArgumentException: Invalid appId", "text/plain")
        if q.get("from", "")[:2] not in LANGS or q.get("to", "")[:2] not in LANGS or len(body) > a.max_chars:
            return self.reply(400, "ArgumentException: Invalid request", "text/plain")
        self.reply(200, translate(body, q["from"], q["to"]), "text/plain")

    def version(self):
        v = self.server.args.version
        rtf = "{\\rtf1\\ansi Version %s}" % v
        xml = ("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<version><lastversion>%s</lastversion>"
               "<downloadurl>http://127.0.0.1:%d/setup-%s.exe</downloadurl><downloadtext>Version %s</downloadtext>"
               "<de_DE>%s</de_DE><en_GB>%s</en_GB></version>\n") % (v, self.server.server_port, v, v, rtf, rtf)
        self.reply(200, xml, "text/xml")

    def log_message(self, fmt, *args):
        pass


def main():
    ap = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    ap.add_argument("--port", type=int, default=18477)
    ap.add_argument("--key", default="", help="API key DeepL and Google accept")
    ap.add_argument("--appid", default="YOUR_APP_ID", help="appId Microsoft accepts")
    ap.add_argument("--version", default="1.0.0.0", help="version the update server offers")
    ap.add_argument("--max-chars", type=int, default=1000, help="longest text translated in one request")
    ap.add_argument("--quota", type=int, default=100000, help="characters translated in all before the limit")
    ap.add_argument("--rate", type=int, default=20, help="DeepL requests allowed within one second")
    args = ap.parse_args()
    srv = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    srv.args, srv.limits = args, Limits(args)
    print("listening on http://127.0.0.1:%d" % srv.server_port, flush=True)
    try:
        srv.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
