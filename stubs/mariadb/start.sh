#!/bin/sh
# Stand-in for SQL Server: starts a MariaDB server of the project's own (127.0.0.1, own port and data folder).
# Settings (environment): MARIADB_DIR (data, socket, log; default /tmp/netopac-mariadb), MARIADB_PORT (13306),
# MARIADB_USER / MARIADB_PASSWORD (the login the connection settings use; netopac/netopac),
# MARIADB_DATABASE (database created at start with getdate() and sys.databases; default PSBIB5).
# Idempotent: when the server already answers, only the login/database/functions are (re)checked.
set -e
DIR="${MARIADB_DIR:-/tmp/netopac-mariadb}"
PORT="${MARIADB_PORT:-13306}"
DBUSER="${MARIADB_USER:-netopac}"
DBPASS="${MARIADB_PASSWORD:-netopac}"
DBNAME="${MARIADB_DATABASE:-PSBIB5}"
SOCK="$DIR/mariadb.sock"
RUNUSER=mysql; id mysql >/dev/null 2>&1 || RUNUSER=root
[ "$(id -u)" = 0 ] || RUNUSER="$(id -un)"

BIN="$(command -v mariadbd || command -v mysqld || ls /usr/sbin/mariadbd 2>/dev/null || true)"
[ -n "$BIN" ] || { echo "mariadbd not found: install mariadb-server (tools/install.sh)" >&2; exit 1; }
CLIENT="$(command -v mariadb || command -v mysql)"
q() { "$CLIENT" --no-defaults -uroot --socket="$SOCK" "$@"; }

mkdir -p "$DIR/data"
cat > "$DIR/my.cnf" <<CNF
[mariadbd]
datadir=$DIR/data
socket=$SOCK
pid-file=$DIR/mariadb.pid
log-error=$DIR/mariadb.err
port=$PORT
bind-address=127.0.0.1
lower_case_table_names=1
sql_mode=MSSQL,NO_ENGINE_SUBSTITUTION,NO_BACKSLASH_ESCAPES
character-set-server=utf8mb4
collation-server=utf8mb4_general_ci
skip-name-resolve
innodb_buffer_pool_size=32M
innodb_log_file_size=8M
performance_schema=OFF
CNF

if q -e "select 1" >/dev/null 2>&1; then
  echo "MariaDB already running on 127.0.0.1:$PORT ($DIR)"
else
  if [ ! -d "$DIR/data/mysql" ]; then
    [ "$RUNUSER" = root ] || chown -R "$RUNUSER" "$DIR"
    mariadb-install-db --defaults-file="$DIR/my.cnf" --user="$RUNUSER" --auth-root-authentication-method=socket \
      --skip-test-db >"$DIR/install.log" 2>&1 || { cat "$DIR/install.log" >&2; exit 1; }
  fi
  [ "$RUNUSER" = root ] || chown -R "$RUNUSER" "$DIR"
  "$BIN" --defaults-file="$DIR/my.cnf" --user="$RUNUSER" >/dev/null 2>&1 &
  i=0
  until q -e "select 1" >/dev/null 2>&1; do
    i=$((i+1)); [ $i -lt 60 ] || { echo "MariaDB did not start, see $DIR/mariadb.err" >&2; tail -20 "$DIR/mariadb.err" >&2; exit 1; }
    sleep 0.5
  done
  echo "MariaDB started on 127.0.0.1:$PORT ($DIR)"
fi

# Login, database, getdate() and the sys.databases view (the project's SQL reads `select name from sys.databases`).
q <<SQL
CREATE USER IF NOT EXISTS '$DBUSER'@'127.0.0.1' IDENTIFIED BY '$DBPASS';
CREATE USER IF NOT EXISTS '$DBUSER'@'localhost' IDENTIFIED BY '$DBPASS';
GRANT ALL PRIVILEGES ON *.* TO '$DBUSER'@'127.0.0.1' WITH GRANT OPTION;
GRANT ALL PRIVILEGES ON *.* TO '$DBUSER'@'localhost' WITH GRANT OPTION;
CREATE DATABASE IF NOT EXISTS \`$DBNAME\`;
CREATE DATABASE IF NOT EXISTS sys;
CREATE OR REPLACE SQL SECURITY INVOKER VIEW sys.databases AS SELECT SCHEMA_NAME AS name FROM information_schema.SCHEMATA;
CREATE OR REPLACE FUNCTION \`$DBNAME\`.getdate() RETURNS DATETIME NOT DETERMINISTIC RETURN NOW();
FLUSH PRIVILEGES;
SQL
