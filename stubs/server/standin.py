#!/usr/bin/env python3
# Stand-in for the comment servers the portals talk to (niconico and niconico DVD, MomoVideo,
# SayMove, Himawari), for the ad server of the ad strip and for 2ch (board menu, subject.txt, dat
# with ETag and Range, bbs.cgi with its confirmation step, in Shift_JIS), which can't be had here. The program reaches it as its HTTP proxy (http_proxy=http://127.0.0.1:PORT): every
# request arrives here with its host, https as CONNECT, answered with TLS under a certificate this
# server makes with openssl (trust it with `cert-sync --user <certdir>/cert.pem`). Replies are made
# from the data folder (accounts, videos, comment threads) and the request; posted comments are
# stored in the data folder and returned by later thread requests.
#
#   python3 standin.py --port 0 --data DIR [--certdir DIR]    (prints "listening on PORT")
import argparse, hashlib, json, os, re, socket, socketserver, ssl, subprocess, threading, time
from urllib.parse import urlsplit, parse_qs, quote
from xml.etree import ElementTree
from xml.sax.saxutils import escape, quoteattr

HOSTS = ["secure.nicovideo.jp", "www.nicovideo.jp", "flapi.nicovideo.jp", "ext.nicovideo.jp",
         "msg.nicovideo.jp", "dvd.nicovideo.jp", "dvdmsg.nicovideo.jp"]
DIGITS = "0123456789abcdefghijklmnopqrstuvwxyz"
lock = threading.Lock()


class Data:
    def __init__(self, folder):
        self.folder = folder

    def load(self, name):
        with open(os.path.join(self.folder, name), encoding="utf-8") as f:
            return json.load(f)

    def save(self, name, value):
        with open(os.path.join(self.folder, name), "w", encoding="utf-8") as f:
            json.dump(value, f, ensure_ascii=False, indent=1)

    def video(self, video_id, site="niconico"):
        return self.load(site + "/videos.json").get(video_id)

    def chats(self, thread, site="niconico/threads"):
        path = "%s/%s.json" % (site, thread)
        return self.load(path) if os.path.exists(os.path.join(self.folder, path)) else []

    def append(self, site, key, entry):
        with lock:
            chats = self.chats(key, site)
            entry["no"] = len(chats) + 1
            chats.append(entry)
            self.save("%s/%s.json" % (site, key), chats)
        return entry

    def video_of_thread(self, thread):
        return next(v for v in self.load("niconico/videos.json").values() if v["thread"] == thread)


def make_certificate(certdir):
    cert, key = os.path.join(certdir, "cert.pem"), os.path.join(certdir, "key.pem")
    if not os.path.exists(cert):
        os.makedirs(certdir, exist_ok=True)
        subprocess.run(["openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-days", "3650",
                        "-keyout", key, "-out", cert, "-subj", "/CN=secure.nicovideo.jp",
                        "-addext", "subjectAltName=" + ",".join("DNS:" + h for h in HOSTS)],
                       check=True, capture_output=True)
    return cert, key


def thread_packet(data, thread, res_from, view_counter=True):
    """A channel's thread (asked for with thread_leaves) comes without view_counter."""
    video = data.video_of_thread(thread)
    chats = data.chats(thread)
    shown = chats[-res_from:] if res_from > 0 else chats
    out = ['<packet><thread resultcode="0" thread="%s" last_res="%d" ticket="%s" server_time="%d"/>'
           % (thread, len(chats), ticket(thread), int(time.time()))]
    if view_counter:
        out.append('<view_counter video="%d" id="%s" mylist="%d"/>' % (video["view"], video["id"], video["mylist"]))
    for c in shown:
        out.append('<chat thread="%s" no="%d" vpos="%d" date="%d" mail=%s user_id=%s premium="%d" anonymity="%d">%s</chat>'
                   % (thread, c["no"], c["vpos"], c["date"], quoteattr(c.get("mail", "")), quoteattr(c["user_id"]),
                      c.get("premium", 0), c.get("anonymity", 0), escape(c["text"])))
    out.append("</packet>")
    return "".join(out)


def ticket(thread):
    return hashlib.sha1(("ticket" + thread).encode()).hexdigest()[:8]


def postkey(thread, block_no, user):
    return hashlib.sha1(("%s/%s/%s" % (thread, block_no, user)).encode()).hexdigest()[:20]


def user_of(headers):
    match = re.search(r"user_session=user_session_(\w+)", headers.get("cookie", ""))
    return match.group(1) if match else None


def niconico(data, method, host, path, query, headers, body):
    """Returns (status, content type, body, extra headers)."""
    user = user_of(headers)
    if host == "secure.nicovideo.jp" and path == "/secure/login":
        form = parse_qs(body.decode("ascii"))
        mail, password = form.get("mail", [""])[0], form.get("password", [""])[0]
        account = next((a for a in data.load("niconico/accounts.json")
                        if a["mail"] == mail and a["password"] == password), None)
        if account is None:
            return 200, "text/html", "<html><body><p>メールアドレスまたはパスワードが間違っています</p></body></html>", []
        cookie = "user_session=user_session_%s; Domain=.nicovideo.jp; Path=/" % account["user_id"]
        return 200, "text/html", "<html><body>ログインしました</body></html>", [("Set-Cookie", cookie)]
    if host == "www.nicovideo.jp" and path.startswith("/watch/"):
        video = data.video(path[len("/watch/"):])
        if video is None:
            return 404, "text/html", "<html><body>not found</body></html>", []
        return 200, "text/html", ('<html><head><title>%s</title></head><body><embed src="http://res.nimg.jp/swf/player/nicoplayer.swf?ts=%d"/></body></html>'
                                  % (escape(video["title"]), int(time.time()))), []
    if host == "flapi.nicovideo.jp" and path == "/api/getflv":
        video_id = query.get("v", parse_qs(body.decode("ascii")).get("v", [""]))[0]
        video = data.video(video_id)
        if user is None or video is None:
            return 200, "text/plain", "error=invalid_v1", []
        account = next(a for a in data.load("niconico/accounts.json") if a["user_id"] == user)
        return 200, "text/plain", "thread_id=%s&l=%d&ms=%s&user_id=%s&is_premium=%d" % (
            video["thread"], video["length"], quote("http://msg.nicovideo.jp/10/api/", safe=""), user, account["premium"]), []
    if host == "flapi.nicovideo.jp" and path == "/api/getthreadkey":
        thread = query["thread"][0]
        return 200, "text/plain", "threadkey=%s&force_184=1" % hashlib.sha1(("key" + thread).encode()).hexdigest()[:16], []
    if host == "flapi.nicovideo.jp" and path.startswith("/api/getpostkey"):
        if user is None:
            return 200, "text/plain", "", []
        return 200, "text/plain", "postkey=" + postkey(query["thread"][0], query["block_no"][0], user), []
    if host == "ext.nicovideo.jp" and path.startswith("/api/getthumbinfo/"):
        video_id = path[len("/api/getthumbinfo/"):]
        video = data.video(video_id)
        if video is None:
            return 200, "text/xml", '<nicovideo_thumb_response status="fail"><error><code>NOT_FOUND</code></error></nicovideo_thumb_response>', []
        tags = "".join("<tag>%s</tag>" % escape(t) for t in video["tags"])
        return 200, "text/xml", ('<nicovideo_thumb_response status="ok"><thumb><video_id>%s</video_id><title>%s</title>'
                                 '<length>%d:%02d</length><view_counter>%d</view_counter><comment_num>%d</comment_num>'
                                 '<mylist_counter>%d</mylist_counter><tags domain="jp">%s</tags></thumb></nicovideo_thumb_response>'
                                 % (video_id, escape(video["title"]), video["length"] // 60, video["length"] % 60, video["view"],
                                    len(data.chats(video["thread"])), video["mylist"], tags)), []
    if host == "msg.nicovideo.jp" and method == "POST":
        root = ElementTree.fromstring(body.decode("utf-8"))
        if root.tag == "chat":
            return 200, "text/xml", post_chat(data, root), []
        element = root.find("thread")
        leaves = root.find("thread_leaves")
        count = int(leaves.text.split(",")[-1]) if leaves is not None else -int(element.get("res_from"))
        return 200, "text/xml", thread_packet(data, element.get("thread"), count, leaves is None), []
    if host == "dvd.nicovideo.jp" and path == "/api/v2/session.create":
        if headers["scheme"] != "https":
            return 403, "text/plain", "the ticket goes over https only", []
        session = hashlib.sha1(body).hexdigest()
        return 200, "text/xml", '<response status="ok"><session>%s</session></response>' % session, [
            ("Set-Cookie", "dvd_session=%s; Path=/; Secure" % session)]
    if host == "dvd.nicovideo.jp" and path == "/api/v2/video.get":
        video = data.video(query["v"][0])
        if video is None or "dvd_session=" not in headers.get("cookie", ""):
            return 200, "text/xml", '<response status="fail"/>', []
        return 200, "text/xml", ('<response status="ok"><video><title>%s</title><thread_id>%s</thread_id><description>%s</description>'
                                 '<ms>dvdmsg.nicovideo.jp</ms><ms_port>2805</ms_port><http_port>80</http_port></video></response>'
                                 % (escape(video["title"]), video["thread"], escape(video.get("description", "")))), []
    if host == "dvdmsg.nicovideo.jp" and path == "/api/thread":
        return 200, "text/xml", thread_packet(data, query["thread"][0], -int(query.get("res_from", ["-1000"])[0])), []
    return None


def post_chat(data, chat):
    thread = chat.get("thread")
    block_no = len(data.chats(thread)) // 100
    if chat.get("postkey") != postkey(thread, block_no, chat.get("user_id")) or chat.get("ticket") != ticket(thread):
        return '<packet><chat_result thread="%s" status="3"/></packet>' % thread
    entry = data.append("niconico/threads", thread, {"vpos": int(chat.get("vpos")), "date": int(time.time()),
                                                     "mail": chat.get("mail", ""), "user_id": chat.get("user_id"),
                                                     "premium": int(chat.get("premium", "0")), "text": chat.text or ""})
    return '<packet><chat_result thread="%s" status="0" no="%d"/></packet>' % (thread, entry["no"])


def base36(value):
    text = ""
    while True:
        value, digit = divmod(value, 36)
        text = DIGITS[digit] + text
        if value == 0:
            return text


def form_of(body):
    return {k: v[0] for k, v in parse_qs(body.decode("utf-8"), keep_blank_values=True).items()}


def momovideo(data, method, host, path, query, headers, body):
    if host == "momovideo.net" and path.startswith("/mediaview/playback/"):
        video_id = path.rsplit("/", 1)[1]
        video = data.video(video_id, "momo")
        if video is None:
            return 404, "text/html", "<html><body>not found</body></html>", []
        tags = " ".join('<a href="http://momovideo.net/lists/search/video/tagword/%s">%s</a>' % (quote(t), escape(t)) for t in video["tags"])
        return 200, "text/html", "<html><body><h1>%s</h1><b>閲覧数：</b>%d <b>コメント数：</b>%d<div>%s</div></body></html>" % (
            escape(video["title"]), video["view"], len(data.chats(video_id, "momo/comments")), tags), []
    if host == "comment.momovideo.net" and path == "/COMMENT/":
        form = form_of(body)
        video_id = form.get("commentId", "")
        if data.video(video_id, "momo") is None:
            return 200, "text/plain", "NG", []
        if form.get("service") == "putCommentData":
            data.append("momo/comments", video_id, {"user_id": "guest", "date": int(time.time()), "sec": int(form["vpos"]),
                                                    "text": form["comment"], "mail": form.get("command", "")})
            return 200, "text/plain", "OK", []
        return 200, "text/plain", "".join("%s<>%d<>%d<> %s <>%s<>\n" % (c["user_id"], c["date"], c["sec"], c["text"], c["mail"])
                                          for c in data.chats(video_id, "momo/comments")), []
    return None


def saymove(data, method, host, path, query, headers, body):
    if host == "say-move.org" and path == "/comeplay.php":
        video = data.video(query.get("comeid", [""])[0], "saymove")
        if video is None:
            return 404, "text/html", "<html><body>not found</body></html>", []
        tags = "".join('<a href="http://say-move.org/comesearch.php?tag=%s" style="color:#000000;">%s</a> ' % (quote(t), escape(t)) for t in video["tags"])
        return 200, "text/html", ('<html><body><h1>%s</h1><b>再生:</b>%d <b>コメント:</b>%d <b>マイリスト:</b>0'
                                  '<div id="tag_info"><b>登録タグ:</b>%s</div><!-- /tag_info --></body></html>'
                                  % (escape(video["title"]), video["view"], len(data.chats(video["id"], "saymove/comments")), tags)), []
    if host == "comment.saymove.org" and path == "/xmlkaki.php":
        form = form_of(body)
        data.append("saymove/comments", form["comeid"], {"vpos": int(form["vpos"]), "date": int(form["date"]),
                                                         "mail": form.get("mail", ""), "user_id": "guest", "text": form["comebun"]})
        return 200, "text/plain", "OK", []
    if host == "say-move.org" and path == "/xmlkaki.php":
        return 200, "text/plain", "OK", []
    match = re.match(r"^/(\d+)/(\d+)\.xml$", path)
    # the comments of a video are in the folder of its id rounded down to a thousand
    if (host == "comment.saymove.org" and match and data.video(match.group(2), "saymove") is not None
            and int(match.group(1)) == int(match.group(2)) // 1000 * 1000):
        chats = data.chats(match.group(2), "saymove/comments")
        return 200, "text/xml", '<packet><thread last_res="%d"/>%s</packet>' % (len(chats), "".join(
            '<chat no="%d" vpos="%d" date="%d" mail=%s user_id=%s>%s</chat>' % (c["no"], c["vpos"], c["date"], quoteattr(c["mail"]),
                                                                               quoteattr(c["user_id"]), escape(c["text"])) for c in chats)), []
    return None


def himawari(data, method, host, path, query, headers, body):
    if host != "himado.in":
        return None
    if method == "POST" and path == "/":
        form = form_of(body)
        video = data.video(form.get("id", ""), "himawari")
        if video is None or form.get("group_id") != video["group_id"].split(",")[0]:
            return 200, "text/plain", "false", []
        data.append("himawari/comments", video["id"], {"vpos": int(form["vpos"]), "date": int(form["adddate"]),
                                                       "mail": form.get("mail", ""), "user_id": "guest", "text": form["comment"]})
        return 200, "text/plain", "true", []
    if re.match(r"^/\d+$", path):
        video = data.video(path[1:], "himawari")
        if video is None:
            return 404, "text/html", "<html><body>not found</body></html>", []
        return 200, "text/html", ('<html><body><h1>%s</h1><form><input type="hidden" name="key" value="%s">'
                                  '<input type="hidden" name="group_id" value="%s"></form></body></html>'
                                  % (escape(video["title"]), video["key"], video["group_id"])), []
    video = data.video(query.get("id", [""])[0], "himawari")
    if video is None:
        return 404, "text/html", "<html><body>not found</body></html>", []
    comments = data.chats(video["id"], "himawari/comments")
    if query.get("mode") == ["movie"]:
        return 200, "text/xml", ("<movie><title>%s</title><comment_cnt>%d</comment_cnt><total_view_cnt>%d</total_view_cnt>"
                                 "<mylist_cnt>%d</mylist_cnt><author_tag>%s</author_tag><user_tag>%s</user_tag></movie>"
                                 % (escape(video["title"]), len(comments), video["view"], video["mylist"],
                                    escape("\n".join(video["author_tags"])), escape("\n".join(video["user_tags"])))), []
    if query.get("mode") == ["comment"]:
        if query.get("key", [""])[0] != video["key"]:
            return 200, "text/xml", "<packet></packet>", []
        base = int(time.time())
        users = sorted(set(c["user_id"] for c in comments))
        shown = comments[-int(query.get("limit", ["1000"])[0]):]
        return 200, "text/xml", '<packet><base d="%s" />%s%s</packet>' % (base36(base), "".join(
            "<c p=\"%s,%s,0,%d,0,0,'%s'\">%s</c>" % (base36(c["vpos"]), base36(base - c["date"]), users.index(c["user_id"]),
                                                     c["mail"], escape(c["text"])) for c in shown), "".join(
            '<d n="%d" u="%s" />' % (i, u) for i, u in enumerate(users))), []
    return None


def ads(data, method, host, path, query, headers, body):
    if host == "ads.example" and path == "/tclist.php":
        date = form_of(body).get("date", "")
        entries = [e for e in data.load("ads/schedule.json") if e["from"] <= date <= e["to"]]
        return 200, "application/json", json.dumps({"status": "success", "scheduleList": [
            {"title": e["title"], "url": e["url"], "content": e["content"]} for e in entries]}, ensure_ascii=False), []
    return None


def board_of(data, host, board):
    url = "http://%s/%s/" % (host, board)
    return url, data.load("2ch/threads.json").get(url)


def dat_bytes(thread):
    lines = []
    for i, post in enumerate(thread["posts"]):
        lines.append("%s<>%s<>%s ID:%s<> %s <>%s" % (post["name"], post["mail"], post["date"], post["id"], post["text"],
                                                      thread["title"] if i == 0 else ""))
    return ("\n".join(lines) + "\n").encode("shift_jis")


def bbs2ch(data, method, host, path, query, headers, body):
    if not host.endswith(".2ch.net"):
        return None
    if host == "menu.2ch.net" and path == "/bbsmenu.html":
        lines = ["<HTML><BODY>"]
        for category in data.load("2ch/menu.json"):
            lines.append("<BR><BR><B>%s</B><BR>" % category["category"])
            lines.extend("<A HREF=%s>%s</A><br>" % (b["url"], b["name"]) for b in category["boards"])
        return 200, "text/html", ("\n".join(lines) + "\n</BODY></HTML>").encode("shift_jis"), []
    match = re.match(r"^/(\w+)/subject\.txt$", path)
    if match:
        url, threads = board_of(data, host, match.group(1))
        if threads is None:
            return None
        return 200, "text/plain", "".join("%s.dat<>%s (%d)\n" % (key, t["title"], len(t["posts"]))
                                          for key, t in sorted(threads.items(), reverse=True)).encode("shift_jis"), []
    match = re.match(r"^/(\w+)/dat/(\d+)\.dat$", path)
    if match:
        url, threads = board_of(data, host, match.group(1))
        if threads is None or match.group(2) not in threads:
            return None
        content = dat_bytes(threads[match.group(2)])
        etag = hashlib.md5(content).hexdigest()
        extra = [("ETag", '"%s"' % etag)]
        if headers.get("if-none-match", "").strip('"') == etag:
            return 304, "text/plain", b"", extra
        start = re.match(r"bytes=(\d+)-", headers.get("range", ""))
        if start is None:
            return 200, "text/plain", content, extra
        offset = int(start.group(1))
        if offset >= len(content):
            return 416, "text/plain", b"", extra
        return 206, "text/plain", content[offset:], extra + [("Content-Range", "bytes %d-%d/%d" % (offset, len(content) - 1, len(content)))]
    if path == "/test/bbs.cgi" and method == "POST":
        form = {k: v[0] for k, v in parse_qs(body.decode("ascii"), keep_blank_values=True, encoding="shift_jis").items()}
        url, threads = board_of(data, host, form.get("bbs", ""))
        thread = (threads or {}).get(form.get("key", ""))
        if thread is None:
            return 200, "text/html", "<html><!-- 2ch_X:error --><body>ＥＲＲＯＲ：スレッドがありません。</body></html>".encode("shift_jis"), []
        if not headers.get("referer", "").startswith("http://%s/test/read.cgi/%s/" % (host, form["bbs"])):
            return 200, "text/html", "<html><!-- 2ch_X:error --><body>ＥＲＲＯＲ：ブラウザ変ですよん。</body></html>".encode("shift_jis"), []
        if "HAP=" not in headers.get("cookie", "") or form.get("yuki") != "akari":
            page = ('<html><head><title>■ 書き込み確認 ■</title></head><!-- 2ch_X:cookie --><body>書き込み確認'
                    '<form><input type=hidden name="yuki" value="akari"></form></body></html>')
            cookie = "HAP=%s; path=/, PON=%s; path=/" % (hashlib.sha1(host.encode()).hexdigest()[:8], hashlib.sha1(body).hexdigest()[:8])
            return 200, "text/html", page.encode("shift_jis"), [("Set-Cookie", cookie)]
        with lock:
            all_threads = data.load("2ch/threads.json")
            now = time.localtime()
            all_threads[url][form["key"]]["posts"].append({
                "name": form.get("FROM") or "名無しさん", "mail": form.get("mail", ""),
                "date": time.strftime("%Y/%m/%d(", now) + "月火水木金土日"[now.tm_wday] + time.strftime(") %H:%M:%S.00", now),
                "id": hashlib.sha1(headers.get("cookie", "").encode()).hexdigest()[:8], "text": form.get("MESSAGE", "")})
            data.save("2ch/threads.json", all_threads)
        return 200, "text/html", "<html><head><title>書きこみました。</title></head><body>書きこみが終わりました。</body></html>".encode("shift_jis"), []
    return None


SERVICES = [niconico, momovideo, saymove, himawari, ads, bbs2ch]


class Handler(socketserver.StreamRequestHandler):
    def read_request(self, stream):
        line = stream.readline().decode("latin-1").strip()
        if not line:
            return None
        method, target, _ = line.split(" ", 2)
        headers = {}
        while True:
            header = stream.readline().decode("latin-1").strip()
            if not header:
                break
            name, value = header.split(":", 1)
            headers[name.strip().lower()] = value.strip()
        body = stream.read(int(headers.get("content-length", "0")))
        return method, target, headers, body

    def handle(self):
        request = self.read_request(self.rfile)
        if request is None:
            return
        method, target, headers, body = request
        if method == "CONNECT":
            host = target.split(":")[0]
            self.wfile.write(b"HTTP/1.1 200 Connection established\r\n\r\n")
            self.wfile.flush()
            tls = self.server.tls.wrap_socket(self.connection, server_side=True)
            stream = tls.makefile("rwb")
            request = self.read_request(stream)
            if request is None:
                return
            method, target, headers, body = request
            self.respond(stream, method, "https://" + host + target, headers, body)
            stream.flush()
            tls.close()
        else:
            self.respond(self.wfile, method, target, headers, body)

    def respond(self, stream, method, target, headers, body):
        url = urlsplit(target)
        host = (url.hostname or headers.get("host", "")).split(":")[0]
        headers["scheme"] = url.scheme
        query = parse_qs(url.query)
        reply = None
        for service in SERVICES:
            reply = service(self.server.data, method, host, url.path, query, headers, body)
            if reply is not None:
                break
        if reply is None:
            reply = (404, "text/plain", "no such page on the stand-in: " + target, [])
        status, content_type, text, extra = reply
        print(status, method, target, flush=True)
        payload = text.encode("utf-8") if isinstance(text, str) else text
        reasons = {200: "OK", 206: "Partial Content", 304: "Not Modified", 403: "Forbidden", 404: "Not Found", 416: "Requested Range Not Satisfiable"}
        charset = "utf-8" if isinstance(text, str) else "shift_jis"
        head = "HTTP/1.1 %d %s\r\nContent-Type: %s; charset=%s\r\nContent-Length: %d\r\nConnection: close\r\n" % (
            status, reasons[status], content_type, charset, len(payload))
        head += "".join("%s: %s\r\n" % pair for pair in extra)
        stream.write(head.encode("latin-1") + b"\r\n" + payload)


class Server(socketserver.ThreadingTCPServer):
    daemon_threads = True
    allow_reuse_address = True


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("--port", type=int, default=0)
    parser.add_argument("--data", default=os.path.join(os.path.dirname(os.path.abspath(__file__)), "data"))
    parser.add_argument("--certdir", default=os.path.join(os.path.expanduser("~"), ".jaldefen-standin"))
    args = parser.parse_args()
    cert, key = make_certificate(args.certdir)
    server = Server(("127.0.0.1", args.port), Handler)
    server.data = Data(args.data)
    server.tls = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    server.tls.load_cert_chain(cert, key)
    print("listening on %d" % server.server_address[1], flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
