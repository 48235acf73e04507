#!/bin/bash
# Starts BildauswahlApp (014) under Mono. Its code loads C:\Images\bild1..3.bmp; under Mono on Linux such a
# path is a plain file name in the working folder, so the three blank placeholder pictures are made there.
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
run="$root/014_BildauswahlApp/run"
mkdir -p "$run"
cd "$run"
python3 "$root/tools/placeholder-bmp.py" 'C:\Images\bild1.bmp' 'C:\Images\bild2.bmp' 'C:\Images\bild3.bmp'
exe="$root/014_BildauswahlApp/bin/Debug/net48/BildauswahlApp.exe"
[ -f "$exe" ] || dotnet build "$root/014_BildauswahlApp/BildauswahlApp.csproj" >/dev/null
if [ -z "$DISPLAY" ]; then exec xvfb-run -a mono "$exe"; else exec mono "$exe"; fi
