#!/usr/bin/env bash
# Starts a private MariaDB (the stand-in for SQL Server) on loopback, installing Debian's mariadb-server
# where it is missing, then creates the RALROVAN database anew and loads RALROVAN.sql into it.
# Settings: RALROVAN_DB_DIR (data folder, socket and log), RALROVAN_DB_PORT (TCP port on 127.0.0.1).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
dir=${RALROVAN_DB_DIR:-/tmp/ralrovan-mariadb}
port=${RALROVAN_DB_PORT:-3307}
sock=$dir/mariadb.sock

if ! command -v mariadbd >/dev/null; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server >/dev/null
fi

if ! mariadb-admin --socket="$sock" -uroot ping >/dev/null 2>&1; then
  mkdir -p "$dir"
  [ -d "$dir/data/mysql" ] || mariadb-install-db --no-defaults --user=root --datadir="$dir/data" \
    --auth-root-authentication-method=normal --skip-test-db >/dev/null
  setsid mariadbd --no-defaults --user=root --datadir="$dir/data" --socket="$sock" --port="$port" \
    --bind-address=127.0.0.1 --skip-name-resolve --pid-file="$dir/mariadb.pid" \
    --log-error="$dir/error.log" </dev/null >/dev/null 2>&1 &
  for _ in $(seq 60); do
    mariadb-admin --socket="$sock" -uroot ping >/dev/null 2>&1 && break
    sleep 1
  done
fi

mariadb --socket="$sock" -uroot <<SQL
DROP DATABASE IF EXISTS RALROVAN;
CREATE DATABASE RALROVAN CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS ralrovan@'127.0.0.1' IDENTIFIED BY 'ralrovan';
GRANT ALL ON RALROVAN.* TO ralrovan@'127.0.0.1';
SQL
mariadb --socket="$sock" -uroot RALROVAN < "$here/RALROVAN.sql"
echo "RALROVAN on 127.0.0.1:$port"
