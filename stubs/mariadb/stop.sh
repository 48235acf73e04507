#!/bin/sh
# Stand-in for SQL Server: stops the project's MariaDB server started by start.sh (same settings).
DIR="${MARIADB_DIR:-/tmp/netopac-mariadb}"
SOCK="$DIR/mariadb.sock"
ADMIN="$(command -v mariadb-admin || command -v mysqladmin)"
if "$ADMIN" --no-defaults -uroot --socket="$SOCK" ping >/dev/null 2>&1; then
  "$ADMIN" --no-defaults -uroot --socket="$SOCK" shutdown && echo "MariaDB stopped ($DIR)"
else
  echo "MariaDB not running ($DIR)"
fi
