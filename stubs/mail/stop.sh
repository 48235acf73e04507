#!/bin/sh
# Ends the local mail servers of start.sh (same MAIL_DIR): the SMTP server and dovecot's master process, by their pid files.
DIR="${MAIL_DIR:-/tmp/netopac-mail}"
[ -f "$DIR/smtpd.pid" ] && kill "$(cat "$DIR/smtpd.pid")" 2>/dev/null; rm -f "$DIR/smtpd.pid"
[ -f "$DIR/run/master.pid" ] && kill "$(cat "$DIR/run/master.pid")" 2>/dev/null
true
