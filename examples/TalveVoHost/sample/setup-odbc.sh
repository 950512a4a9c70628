#!/usr/bin/env bash
# Creates the sample SQLite database from orders.sql and an odbc.ini with the DSN TalveVoOrders
# (Debian's SQLite3 ODBC driver, package libsqliteodbc). Usage: setup-odbc.sh FOLDER
# Then: export ODBCINI=FOLDER/odbc.ini
set -euo pipefail
folder=$(realpath "${1:-.}")
mkdir -p "$folder"
rm -f "$folder/orders.db"
sqlite3 "$folder/orders.db" < "$(dirname "$0")/orders.sql"
printf '[TalveVoOrders]\nDriver=SQLite3\nDatabase=%s\n' "$folder/orders.db" > "$folder/odbc.ini"
echo "export ODBCINI=$folder/odbc.ini"
