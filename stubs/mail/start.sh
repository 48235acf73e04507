#!/bin/sh
# Stand-in for the mail provider: a local SMTP server (Debian's aiosmtpd, stubs/mail/smtpd.py) and a POP3 server (Debian's
# dovecot) on 127.0.0.1, sharing one Maildir: what SMTP receives is read back over POP3. Needs the Debian packages
# python3-aiosmtpd and dovecot-pop3d. Settings (environment): MAIL_DIR (default /tmp/netopac-mail), SMTP_PORT (2525),
# POP3_PORT (1110), MAIL_USER / MAIL_PASSWORD (the one account for SMTP AUTH and POP3; netopac/netopac).
# Idempotent: servers already answering are left running. stop.sh ends them.
set -e
DIR="${MAIL_DIR:-/tmp/netopac-mail}"
SMTP_PORT="${SMTP_PORT:-2525}"
POP3_PORT="${POP3_PORT:-1110}"
USER_="${MAIL_USER:-netopac}"
PASS_="${MAIL_PASSWORD:-netopac}"
HERE="$(cd "$(dirname "$0")" && pwd)"
up() { bash -c "exec 3<>/dev/tcp/127.0.0.1/$1" 2>/dev/null; }

if [ "$(id -u)" = 0 ]; then RUNUSER=mail; else RUNUSER="$(id -un)"; fi
RUID="$(id -u "$RUNUSER")"; RGID="$(id -g "$RUNUSER")"
mkdir -p "$DIR/Maildir/cur" "$DIR/Maildir/new" "$DIR/Maildir/tmp" "$DIR/run"
[ "$(id -u)" = 0 ] && chown -R "$RUNUSER:" "$DIR/Maildir"

if ! up "$SMTP_PORT"; then
	if [ "$(id -u)" = 0 ]; then AS="setpriv --reuid=$RUID --regid=$RGID --clear-groups"; else AS=""; fi
	# run from the mail folder: the checkout may lie under a folder that user can't read
	cp "$HERE/smtpd.py" "$DIR/run/smtpd.py" && chmod a+r "$DIR/run/smtpd.py"
	(cd "$DIR/run" && exec nohup $AS /usr/bin/python3 "$DIR/run/smtpd.py" "$DIR/Maildir" "$SMTP_PORT" "$USER_" "$PASS_" > "$DIR/smtpd.log" 2>&1) &
	echo $! > "$DIR/smtpd.pid"
fi

if ! up "$POP3_PORT"; then
	echo "$USER_:{PLAIN}$PASS_::::::" > "$DIR/users"
	cat > "$DIR/dovecot.conf" <<CONF
protocols = pop3
listen = 127.0.0.1
base_dir = $DIR/run
state_dir = $DIR/run
log_path = $DIR/dovecot.log
ssl = no
disable_plaintext_auth = no
auth_mechanisms = plain login
first_valid_uid = $RUID
passdb {
  driver = passwd-file
  args = $DIR/users
}
userdb {
  driver = static
  args = uid=$RUID gid=$RGID home=$DIR mail=maildir:$DIR/Maildir
}
service pop3-login {
  inet_listener pop3 {
    address = 127.0.0.1
    port = $POP3_PORT
  }
}
service imap-login {
  inet_listener imap {
    port = 0
  }
}
pop3_uidl_format = %08Xu%08Xv
CONF
	/usr/sbin/dovecot -c "$DIR/dovecot.conf" </dev/null >>"$DIR/dovecot.out" 2>&1
fi

for i in $(seq 1 50); do up "$SMTP_PORT" && up "$POP3_PORT" && break; sleep 0.2; done
up "$SMTP_PORT" || { echo "SMTP server did not start, see $DIR/smtpd.log" >&2; exit 1; }
up "$POP3_PORT" || { echo "POP3 server did not start, see $DIR/dovecot.log" >&2; exit 1; }
echo "mail: SMTP 127.0.0.1:$SMTP_PORT, POP3 127.0.0.1:$POP3_PORT, account $USER_, Maildir $DIR/Maildir"
