#!/usr/bin/env bash
# Starts the local MariaDB server for the tests and the example, installing it from Debian's
# packages when it is missing, then creates the asm database afresh with its user (asm/asm) and
# loads the asset server's schema and stored procedures.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
if ! command -v mariadbd >/dev/null; then
    apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi
if ! mariadb-admin ping --silent 2>/dev/null; then
    service mariadb start
fi
mariadb <<'SQL'
DROP DATABASE IF EXISTS asm;
CREATE DATABASE asm;
CREATE USER IF NOT EXISTS 'asm'@'localhost' IDENTIFIED BY 'asm';
GRANT ALL ON asm.* TO 'asm'@'localhost';
SQL
mariadb asm < "$here/asm_schema.sql"
