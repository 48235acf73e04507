#!/bin/sh
# Stand-ins for the native libraries 017 and 009 P/Invoke (CMLL17, EASYCHECK; MAPI32): builds libcmll17.so, libeasycheck.so
# and libmapi32.so with gcc.
# Usage: stubs/native/build.sh [output folder]   (default stubs/native/bin; the Mono dll map
# 017_psbibliolibrary/ps_biblio_library.dll.config and 009_App/App.config name the files, which must lie beside the
# assembly or on LD_LIBRARY_PATH; 017's build copies them, 009 gets them through its reference to 017). Rebuilds only
# when a source is newer than its library.
set -e
here="$(cd "$(dirname "$0")" && pwd)"
stubs="$(dirname "$here")"
out="${1:-$here/bin}"
mkdir -p "$out"
build() { # source library
	if [ ! -f "$out/$2" ] || [ "$1" -nt "$out/$2" ]; then
		gcc -shared -fPIC -O2 -Wall -Wextra -fvisibility=hidden -o "$out/$2.$$" "$1" && mv -f "$out/$2.$$" "$out/$2"
	fi
}
build "$stubs/CMLL17/cmll17.c" libcmll17.so
build "$stubs/EASYCHECK/easycheck.c" libeasycheck.so
build "$stubs/MAPI32/mapi32.c" libmapi32.so
