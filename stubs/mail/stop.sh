#!/bin/sh
# Ends the local mail servers of start.sh (same MAIL_DIR).
DIR="${MAIL_DIR:-/tmp/netopac-mail}"
[ -f "$DIR/smtpd.pid" ] && kill "$(cat "$DIR/smtpd.pid")" 2>/dev/null && rm -f "$DIR/smtpd.pid"
[ -f "$DIR/dovecot.conf" ] && /usr/sbin/doveadm -c "$DIR/dovecot.conf" stop 2>/dev/null
true
