#!/usr/bin/env bash
# Maps the server names that the code uses to loopback addresses of this machine and starts the
# stand-ins there: a whois server per registry (TCP 43) and the public-address page (HTTP 80).
set -eu
here=$(cd "$(dirname "$0")" && pwd)
names="whois.ripe.net:127.0.0.11:ripe whois.lacnic.net:127.0.0.12:lacnic whois.apnic.net:127.0.0.13:apnic
whois.afrinic.net:127.0.0.14:afrinic whois.arin.net:127.0.0.15:arin www.geekpedia.com:127.0.0.16:"
pkill -f "whois/whois_server.py" 2>/dev/null || true
pkill -f "myip/myip_server.py" 2>/dev/null || true
for entry in $names; do
  IFS=: read -r name address data <<< "$entry"
  grep -q "[[:space:]]$name\$" /etc/hosts || echo "$address $name" >> /etc/hosts
  if [ -n "$data" ]; then
    nohup python3 "$here/whois/whois_server.py" --bind "$address" --data "$here/whois/$data.txt" >/dev/null 2>&1 &
  else
    nohup python3 "$here/myip/myip_server.py" --bind "$address" >/dev/null 2>&1 &
  fi
done
sleep 1
