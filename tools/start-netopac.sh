#!/bin/bash
# Starts netOPAC (002_Exe) under Mono against the MariaDB stand-in (stubs/mariadb, started when not running).
# The VO stand-in's console is this terminal: it prints the windows and reads the user's actions from standard input
# (show, set CTL TEXT, pick CTL ITEM, click CTL, menu NAME, close, quit ...). Working folder (psbiblio_lokal.ini, log):
# $NETOPAC_DIR, default 002_Exe/bin/run; delete it to start again without settings.
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
bash "$root/stubs/mariadb/start.sh" >&2
exe="$root/002_Exe/bin/Debug/net48/netOpac.exe"
if [ ! -f "$exe" ] || [ -n "$(find "$root" -name '*.cs' -newer "$exe" -not -path '*/obj/*' -not -path '*/tests/*' -print -quit)" ]; then
  dotnet build "$root/002_Exe/netOpac.csproj" 2>&1 | grep -E " error |Build succeeded|FAILED" | sort -u | tail -20 >&2
fi
run="${NETOPAC_DIR:-$root/002_Exe/bin/run}"
mkdir -p "$run"
cd "$run"
export MONO_IOMAP=all
exec mono "$exe" "$@"
