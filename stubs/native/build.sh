#!/bin/sh
# Stand-ins for the native libraries 017 P/Invokes (CMLL17, EASYCHECK): builds libcmll17.so and libeasycheck.so with gcc.
# Usage: stubs/native/build.sh [output folder]   (default stubs/native/bin; the Mono dll map
# 017_psbibliolibrary/ps_biblio_library.dll.config names the files, which must lie beside ps_biblio_library.dll
# or on LD_LIBRARY_PATH). Rebuilds only when a source is newer than its library.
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
