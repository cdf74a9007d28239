#!/usr/bin/env bash
# Creates the role and a fresh database (evrenia_mm, as evrenia.settings.json names it, or the name
# given as the first argument) and loads db/schema.sql and the "none" rows of db/none.sql.
# Run as root (or as a user that may become postgres) on the machine that runs PostgreSQL.
set -euo pipefail
cd "$(dirname "$0")/.."
DB="${1:-evrenia_mm}"
runuser -u postgres -- psql -q -v ON_ERROR_STOP=1 <<SQL
SET client_min_messages TO warning;
DO \$\$ BEGIN
    IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'evrenia') THEN
        CREATE ROLE evrenia LOGIN PASSWORD 'evrenia';
    END IF;
END \$\$;
DROP DATABASE IF EXISTS $DB;
CREATE DATABASE $DB OWNER evrenia;
SQL
PGPASSWORD=evrenia psql -q -v ON_ERROR_STOP=1 -h localhost -U evrenia -d "$DB" -f db/schema.sql -f db/none.sql
