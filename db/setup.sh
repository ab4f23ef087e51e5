#!/bin/bash
# db/setup.sh NAME, as root: starts PostgreSQL and creates the role wms and the database NAME with db/schema.sql.
set -e
q() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -qtA "$@"; }
pg_isready -q || { rm -f /var/run/postgresql/.s.PGSQL.*; service postgresql start; }
[ -n "$(q -c "SELECT 1 FROM pg_roles WHERE rolname = 'wms'")" ] || q -c "CREATE ROLE wms LOGIN PASSWORD 'wms'"
if [ -z "$(q -c "SELECT 1 FROM pg_database WHERE datname = '$1'")" ]; then
    q -c "CREATE DATABASE \"$1\" OWNER wms"
    q -d "$1" -c 'SET ROLE wms' -f "$(dirname "$0")/schema.sql"
fi
