#!/bin/sh
# Ends the local servers of start.sh (same SERVERS_DIR).
DIR="${SERVERS_DIR:-/tmp/netopac-servers}"
for s in httpd vsftpd ztest; do
	[ -f "$DIR/$s.pid" ] && kill "$(cat "$DIR/$s.pid")" 2>/dev/null; rm -f "$DIR/$s.pid"
done
true
