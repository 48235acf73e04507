#!/bin/bash
# Starts the e-mail explorer (009_App, App.exe) under Mono against the MariaDB stand-in (stubs/mariadb) and the local mail
# servers (stubs/mail: SMTP 127.0.0.1:2525, POP3 127.0.0.1:1110), both started when not running. The VO stand-in's console
# is this terminal (show, set CTL TEXT, click CTL, pick CTL ITEM, close, quit ...).
# Working folder: $MAIL_EXPLORER_DIR (default 009_App/bin/run). The program names its data folder C:\TEMP\BIBTEST8\DATENBANKEN\;
# under Mono on Linux that is a file-name prefix in the working folder, so the mail setup is the file
# 'C:\TEMP\BIBTEST8\DATENBANKEN\psbiblio_e_mail_global.ini' there (written when missing: server 127.0.0.1, port $SMTP_PORT,
# account netopac; ANSI like every INI file here). The database settings are psbiblio_lokal.ini (written when missing: database PSBIB5 on 127.0.0.1).
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
bash "$root/stubs/mariadb/start.sh" >&2
bash "$root/stubs/mail/start.sh" >&2
exe="$root/009_App/bin/Debug/net48/App.exe"
if [ ! -f "$exe" ] || [ -n "$(find "$root" -name '*.cs' -newer "$exe" -not -path '*/obj/*' -not -path '*/tests/*' -print -quit)" ]; then
  dotnet build "$root/009_App/App.csproj" 2>&1 | grep -E " error |Build succeeded|FAILED" | sort -u | tail -20 >&2
fi
run="${MAIL_EXPLORER_DIR:-$root/009_App/bin/run}"
mkdir -p "$run" "$run/ZIP\\"
cd "$run"
[ -f psbiblio_lokal.ini ] || printf '[LOCAL_MACHINE]\r\nSQL_DATENBANKSERVER=127.0.0.1\r\nSQL_DATENBANKNAME=%s\r\nSQL_AUTH_MODUS=1\r\nSQL_VerwendeServer=1\r\n' "${MARIADB_DATABASE:-PSBIB5}" > psbiblio_lokal.ini
ini='C:\TEMP\BIBTEST8\DATENBANKEN\psbiblio_e_mail_global.ini'
[ -f "$ini" ] || printf '[Setup]\r\nHtml=0\r\nZip=0\r\nZipPath=ZIP\r\nMaxCount=500\r\nUseMAPI=0\r\n[User]\r\nName=Stadtbücherei\r\nAddress=bibliothek@example.org\r\n[Server]\r\nServerName=127.0.0.1\r\n[Authentication]\r\nLogSmtp=1\r\nMode=0\r\nPort=%s\r\nPop3=\r\nUser=%s\r\nPassword=%s\r\n' \
  "${SMTP_PORT:-2525}" "${MAIL_USER:-netopac}" "dW19eXttcA==" | iconv -f utf-8 -t windows-1252 > "$ini"
export PATH="$root/stubs/mail:$PATH"
exec mono "$exe" "$@"
