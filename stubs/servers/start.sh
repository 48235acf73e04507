#!/bin/sh
# Stand-in for the outside servers of the catalogue lookups and downloads, all on 127.0.0.1:
# HTTP (stubs/servers/httpd.py: files, error-report POSTs, HTTP proxy answering from the same files), FTP (Debian's vsftpd,
# anonymous, passive and active mode) and Z39.50 (Debian's yaz-ztest). Needs the Debian packages vsftpd and yaz.
# Settings (environment): SERVERS_DIR (data; default /tmp/netopac-servers: www/ documents, posts/ received POSTs,
# ftp/ the anonymous FTP root, *.log), HTTP_PORT (18080), FTP_PORT (2121), FTP_PASV_MIN/FTP_PASV_MAX (30100/30109),
# Z3950_PORT (2100). Idempotent: servers already answering are left running. stop.sh ends them.
set -e
DIR="${SERVERS_DIR:-/tmp/netopac-servers}"
HTTP_PORT="${HTTP_PORT:-18080}"
FTP_PORT="${FTP_PORT:-2121}"
PASV_MIN="${FTP_PASV_MIN:-30100}"
PASV_MAX="${FTP_PASV_MAX:-30109}"
Z_PORT="${Z3950_PORT:-2100}"
HERE="$(cd "$(dirname "$0")" && pwd)"
up() { bash -c "exec 3<>/dev/tcp/127.0.0.1/$1" 2>/dev/null; }

mkdir -p "$DIR/www" "$DIR/posts" "$DIR/ftp" "$DIR/empty"
chmod 755 "$DIR/ftp"; chmod 555 "$DIR/empty"

if ! up "$HTTP_PORT"; then
	nohup /usr/bin/python3 "$HERE/httpd.py" "$DIR/www" "$HTTP_PORT" "$DIR/posts" "$DIR/http.log" > "$DIR/httpd.out" 2>&1 &
	echo $! > "$DIR/httpd.pid"
fi

if ! up "$FTP_PORT"; then
	cat > "$DIR/vsftpd.conf" <<CONF
listen=YES
listen_ipv6=NO
listen_address=127.0.0.1
listen_port=$FTP_PORT
background=NO
anonymous_enable=YES
no_anon_password=YES
anon_root=$DIR/ftp
local_enable=NO
write_enable=NO
pasv_enable=YES
pasv_address=127.0.0.1
pasv_min_port=$PASV_MIN
pasv_max_port=$PASV_MAX
port_enable=YES
connect_from_port_20=NO
secure_chroot_dir=$DIR/empty
seccomp_sandbox=NO
xferlog_enable=YES
xferlog_std_format=NO
log_ftp_protocol=YES
vsftpd_log_file=$DIR/vsftpd.log
CONF
	[ "$(id -u)" = 0 ] || echo "run_as_launching_user=YES" >> "$DIR/vsftpd.conf"
	nohup /usr/sbin/vsftpd "$DIR/vsftpd.conf" > "$DIR/vsftpd.out" 2>&1 &
	echo $! > "$DIR/vsftpd.pid"
fi

if ! up "$Z_PORT"; then
	nohup /usr/bin/yaz-ztest -l "$DIR/ztest.log" "tcp:127.0.0.1:$Z_PORT" > "$DIR/ztest.out" 2>&1 &
	echo $! > "$DIR/ztest.pid"
fi

for i in $(seq 1 50); do up "$HTTP_PORT" && up "$FTP_PORT" && up "$Z_PORT" && break; sleep 0.2; done
up "$HTTP_PORT" || { echo "HTTP server did not start, see $DIR/httpd.out" >&2; exit 1; }
up "$FTP_PORT" || { echo "FTP server did not start, see $DIR/vsftpd.out" >&2; exit 1; }
up "$Z_PORT" || { echo "Z39.50 server did not start, see $DIR/ztest.out" >&2; exit 1; }
echo "servers: HTTP 127.0.0.1:$HTTP_PORT ($DIR/www), FTP 127.0.0.1:$FTP_PORT ($DIR/ftp), Z39.50 127.0.0.1:$Z_PORT"
