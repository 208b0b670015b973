#!/usr/bin/env bash
# Starts the local PostgreSQL 15 cluster if it is down, creates the role and database cfe (password
# cfe, as in src/datastores.cfg) if they are missing, and loads src/schema.sql.
set -e
cd "$(dirname "$0")"
[ -x /usr/lib/postgresql/15/bin/postgres ] || { apt-get update && apt-get install -y postgresql-15; }
# A server that an earlier run left still stopping is waited for, then started anew.
for i in $(seq 30); do pg_isready -q && break; pg_ctlcluster 15 main status >/dev/null || break; sleep 1; done
pg_isready -q || pg_ctlcluster 15 main start
pg() { runuser -u postgres -- psql -qtAX -c "$1"; }
[ "$(pg "SELECT 1 FROM pg_roles WHERE rolname = 'cfe'")" ] || pg "CREATE ROLE cfe LOGIN PASSWORD 'cfe'"
[ "$(pg "SELECT 1 FROM pg_database WHERE datname = 'cfe'")" ] || pg "CREATE DATABASE cfe OWNER cfe"
PGPASSWORD=cfe PGOPTIONS="-c client_min_messages=warning" psql -q -h localhost -U cfe -d cfe -v ON_ERROR_STOP=1 -f src/schema.sql
