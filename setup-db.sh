#!/usr/bin/env bash
# Installs Debian's mariadb-server where it is missing, starts it on 127.0.0.1, creates the
# database and the user of the connection strings in Com.Sorting.Param/App.config and loads
# the sort_* schema. Running it again keeps the stored rows.
set -euo pipefail
cd "$(dirname "$0")"
if [ ! -x /usr/sbin/mariadbd ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi
if ! mariadb-admin ping >/dev/null 2>&1; then
    service mariadb start
fi
mariadb <<'SQL'
CREATE DATABASE IF NOT EXISTS sorting CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'sorting'@'127.0.0.1' IDENTIFIED BY 'sorting';
GRANT ALL PRIVILEGES ON sorting.* TO 'sorting'@'127.0.0.1';
SQL
mariadb sorting < Com.Sorting.Repository/sort_schema.sql
