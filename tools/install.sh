#!/bin/bash
# Installs what the project needs from Debian's packages (one apt-get update, then install).
set -e
export DEBIAN_FRONTEND=noninteractive
PKGS="mono-devel libgdiplus xvfb mariadb-server mariadb-client libfreeimage3 yaz vsftpd python3-aiosmtpd dovecot-pop3d"
missing=""
for p in $PKGS; do dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"; done
if [ -n "$missing" ]; then
	apt-get update
	apt-get install -y --no-install-recommends $missing
fi
