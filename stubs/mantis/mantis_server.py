#!/usr/bin/env python3
"""Stand-in for a Mantis tracker's SOAP interface (rpc/encoded, namespace
http://futureware.biz/mantisconnect), answering the calls that MantisFeedbackService makes:
mc_projects_get_user_accessible, the mc_enum_* lists and mc_issue_add. Users, projects and
enumerations come from a JSON data file; every call checks the user's credentials, and each added
issue is appended as a JSON line to the issues file, with its new id."""
import argparse
import json
import os
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

SOAP = "http://schemas.xmlsoap.org/soap/envelope/"
NS = "http://futureware.biz/mantisconnect"


def local(tag):
    return tag.rsplit("}", 1)[-1]


def decode(element, refs):
    """The value of an encoded element: text, or a dict of its members, following href links."""
    href = element.get("href")
    if href:
        element = refs[href.lstrip("#")]
    children = list(element)
    if not children:
        return element.text or ""
    return {local(child.tag): decode(child, refs) for child in children}


def encode(name, value):
    if isinstance(value, list):
        items = "".join(encode("item", item) for item in value)
        return ('<%s xsi:type="SOAP-ENC:Array" SOAP-ENC:arrayType="tns:%s[%d]">%s</%s>'
                % (name, "ProjectData" if value and "view_state" in value[0] else "ObjectRef", len(value), items, name))
    if isinstance(value, dict):
        kind = "ProjectData" if "view_state" in value else "ObjectRef"
        members = "".join(encode(key, member) for key, member in value.items())
        return '<%s xsi:type="tns:%s">%s</%s>' % (name, kind, members, name)
    kind = "integer" if isinstance(value, int) and not isinstance(value, bool) else "string"
    return '<%s xsi:type="xsd:%s">%s</%s>' % (name, kind, escape(str(value)), name)


class Fault(Exception):
    pass


class Tracker:
    def __init__(self, data, issues):
        with open(data, encoding="utf-8") as f:
            self.data = json.load(f)
        self.issues = issues

    def call(self, method, args):
        if self.data["users"].get(args.get("username")) != args.get("password"):
            raise Fault("Access denied")
        user = args["username"]
        if method == "mc_projects_get_user_accessible":
            return [{"id": p["id"], "name": p["name"], "view_state": p["view_state"]}
                    for p in self.data["projects"] if user in p["users"]]
        if method.startswith("mc_enum_") and method[8:] in self.data["enums"]:
            return [{"id": i, "name": n} for i, n in self.data["enums"][method[8:]]]
        if method == "mc_issue_add":
            issue = args["issue"]
            project = str(issue.get("project", {}).get("id", ""))
            if not any(str(p["id"]) == project and user in p["users"] for p in self.data["projects"]):
                raise Fault("Access denied to project " + project)
            count = 0
            if os.path.exists(self.issues):
                with open(self.issues, encoding="utf-8") as f:
                    count = sum(1 for _ in f)
            issue["id"] = count + 1
            issue["reporter"] = user
            with open(self.issues, "a", encoding="utf-8") as f:
                f.write(json.dumps(issue) + "\n")
            return issue["id"]
        raise Fault("Unsupported operation " + method)


def envelope(body):
    return ('<?xml version="1.0" encoding="UTF-8"?><SOAP-ENV:Envelope xmlns:SOAP-ENV="%s" '
            'xmlns:SOAP-ENC="http://schemas.xmlsoap.org/soap/encoding/" '
            'xmlns:xsd="http://www.w3.org/2001/XMLSchema" '
            'xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" xmlns:tns="%s">'
            '<SOAP-ENV:Body SOAP-ENV:encodingStyle="http://schemas.xmlsoap.org/soap/encoding/">%s'
            '</SOAP-ENV:Body></SOAP-ENV:Envelope>' % (SOAP, NS, body)).encode("utf-8")


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("--bind", default="127.0.0.1")
    parser.add_argument("--port", type=int, default=8180)
    parser.add_argument("--data", default=os.path.join(os.path.dirname(os.path.abspath(__file__)), "mantis.json"))
    parser.add_argument("--issues", default="mantis-issues.jsonl")
    args = parser.parse_args()
    tracker = Tracker(args.data, args.issues)

    class Handler(BaseHTTPRequestHandler):
        def log_message(self, *args):
            pass

        def do_POST(self):
            request = ET.fromstring(self.rfile.read(int(self.headers["Content-Length"])))
            body = request.find("{%s}Body" % SOAP)
            refs = {e.get("id"): e for e in body.iter() if e.get("id")}
            call = next(e for e in body if not e.get("id"))
            method = local(call.tag)
            try:
                result = tracker.call(method, {local(a.tag): decode(a, refs) for a in call})
                status, answer = 200, "<tns:%sResponse>%s</tns:%sResponse>" % (method, encode("return", result), method)
            except Fault as fault:
                status = 500
                answer = ("<SOAP-ENV:Fault><faultcode>SOAP-ENV:Client</faultcode><faultstring>%s</faultstring>"
                          "</SOAP-ENV:Fault>" % escape(str(fault)))
            data = envelope(answer)
            self.send_response(status)
            self.send_header("Content-Type", "text/xml; charset=utf-8")
            self.send_header("Content-Length", str(len(data)))
            self.end_headers()
            self.wfile.write(data)

    ThreadingHTTPServer((args.bind, args.port), Handler).serve_forever()


if __name__ == "__main__":
    main()
