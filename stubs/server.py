#!/usr/bin/env python3
"""Stand-in for the program's two servers, on 127.0.0.1 only.

Sign-in: a plain stand-in for an OpenID Connect (Keycloak-style) server: users from users.txt,
random tokens, an access-token lifetime and a per-user request quota set by arguments.
OCR: real, through Debian's tesseract. "table" is built from tesseract's tsv output; "trans" is the
recognised text marked with the target language code, since translation can't be had here.

    python3 stubs/server.py PORT [--realm copycat] [--token-lifetime SECONDS] [--quota N] [--users FILE]
"""
import argparse, email, email.policy, json, os, secrets, subprocess, tempfile, threading, time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs

args = None
users = {}
refresh_tokens = {}   # refresh token -> user
access_tokens = {}    # access token -> (user, refresh token, expiry time)
requests_used = {}    # user -> extract requests served
lock = threading.Lock()


def issue_tokens(user):
    refresh, access = secrets.token_urlsafe(24), secrets.token_urlsafe(24)
    refresh_tokens[refresh] = user
    access_tokens[access] = (user, refresh, time.time() + args.token_lifetime)
    return {"access_token": access, "refresh_token": refresh, "expires_in": args.token_lifetime,
            "token_type": "Bearer"}


def end_session(refresh):
    refresh_tokens.pop(refresh, None)
    for access in [a for a, (_, r, _) in access_tokens.items() if r == refresh]:
        del access_tokens[access]


def tesseract(image_path, *extra):
    result = subprocess.run(["tesseract", image_path, "stdout", *extra], capture_output=True, timeout=60)
    if result.returncode != 0:
        raise RuntimeError(result.stderr.decode(errors="replace"))
    return result.stdout.decode("utf-8", errors="replace")


def table_from_tsv(tsv):
    """Words grouped into rows by their vertical position; a gap wider than the row's word height
    starts a new cell. Cells are joined by tabs, rows by newlines."""
    words = []
    for line in tsv.splitlines()[1:]:
        cols = line.split("\t")
        if len(cols) == 12 and cols[0] == "5" and cols[11].strip():
            left, top, width, height = map(int, cols[6:10])
            words.append((top, left, width, height, cols[11].strip()))
    rows = []
    for top, left, width, height, text in sorted(words):
        middle = top + height / 2
        row = next((r for r in rows if r["top"] <= middle <= r["bottom"]), None)
        if row is None:
            row = {"top": top, "bottom": top + height, "words": []}
            rows.append(row)
        row["words"].append((left, width, height, text))
    lines = []
    for row in sorted(rows, key=lambda r: r["top"]):
        cells, right = [], None
        for left, width, height, text in sorted(row["words"]):
            if right is None or left - right > height:
                cells.append(text)
            else:
                cells[-1] += " " + text
            right = left + width
        lines.append("\t".join(cells))
    return "\n".join(lines)


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"  # keep-alive, as the program's HttpClient expects

    def reply(self, status, body=None):
        data = json.dumps(body).encode() if body is not None else b""
        self.send_response(status)
        if body is not None:
            self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length") or 0))
        parts = self.path.strip("/").split("/")
        if parts == ["extract"]:
            return self.extract(body)
        if len(parts) == 5 and parts[0] == "realms" and parts[2:4] == ["protocol", "openid-connect"]:
            if parts[1] != args.realm:
                return self.reply(404, {"error": "Realm does not exist"})
            form = {k: v[0] for k, v in parse_qs(body.decode(), keep_blank_values=True).items()}
            with lock:
                if parts[4] == "token":
                    return self.token(form)
                if parts[4] == "logout":
                    if form.get("refresh_token") not in refresh_tokens:
                        return self.reply(400, {"error": "invalid_grant", "error_description": "Invalid refresh token"})
                    end_session(form["refresh_token"])
                    return self.reply(204)
        self.reply(404, {"error": "Not found"})

    def token(self, form):
        if not form.get("client_id"):
            return self.reply(400, {"error": "invalid_client", "error_description": "Missing client_id"})
        grant = form.get("grant_type")
        if grant == "password":
            user = form.get("username", "")
            if user not in users or users[user] != form.get("password"):
                return self.reply(401, {"error": "invalid_grant", "error_description": "Invalid user credentials"})
            return self.reply(200, issue_tokens(user))
        if grant == "refresh_token":
            user = refresh_tokens.get(form.get("refresh_token"))
            if user is None:
                return self.reply(400, {"error": "invalid_grant", "error_description": "Invalid refresh token"})
            end_session(form["refresh_token"])
            return self.reply(200, issue_tokens(user))
        self.reply(400, {"error": "unsupported_grant_type"})

    def extract(self, body):
        auth = self.headers.get("Authorization", "")
        with lock:
            session = access_tokens.get(auth[len("Bearer "):]) if auth.startswith("Bearer ") else None
            if session is None or session[2] < time.time():
                return self.reply(401, {"error": "Invalid or expired token"})
            user = session[0]
            if args.quota and requests_used.get(user, 0) >= args.quota:
                return self.reply(429, {"error": "Request quota used up"})
            requests_used[user] = requests_used.get(user, 0) + 1
        message = email.message_from_bytes(
            b"Content-Type: " + self.headers.get("Content-Type", "").encode() + b"\r\n\r\n" + body,
            policy=email.policy.HTTP)
        fields = {}
        if message.is_multipart():
            for part in message.iter_parts():
                fields[part.get_param("name", header="content-disposition")] = part.get_payload(decode=True)
        if not fields.get("image"):
            return self.reply(400, {"error": "No image"})
        with tempfile.NamedTemporaryFile(suffix=".png") as image:
            image.write(fields["image"])
            image.flush()
            try:
                text = tesseract(image.name).strip()
                result = {"text": text}
                if fields.get("translate") == b"true":
                    result["trans"] = "[%s] %s" % (fields.get("target_lang", b"").decode(), text)
                if fields.get("table") == b"true":
                    result["table"] = table_from_tsv(tesseract(image.name, "tsv"))
            except (OSError, RuntimeError, subprocess.TimeoutExpired) as error:
                return self.reply(500, {"error": "OCR failed: %s" % error})
        self.reply(200, result)


def main():
    global args
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("port", type=int)
    parser.add_argument("--realm", default="copycat")
    parser.add_argument("--token-lifetime", type=int, default=300, help="access-token lifetime in seconds")
    parser.add_argument("--quota", type=int, default=0, help="extract requests a user may make (0: no limit)")
    parser.add_argument("--users", default=os.path.join(os.path.dirname(os.path.abspath(__file__)), "users.txt"))
    args = parser.parse_args()
    with open(args.users) as f:
        for line in f:
            if line.strip() and not line.startswith("#"):
                user, password = line.split(None, 1)
                users[user] = password.strip()
    ThreadingHTTPServer(("127.0.0.1", args.port), Handler).serve_forever()


if __name__ == "__main__":
    main()
