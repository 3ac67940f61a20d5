#!/bin/bash
# Arranca el PostgreSQL 15 que sustituye a SQL Server: un cluster propio en 127.0.0.1:54329 (auth trust),
# crea la base flmanager y carga stubs/NASA/eBook.sql y src/FLManagerCore/DataLayer/FLManagerCore.sql.
# Correrlo dos veces no hace daño.
set -e
cd "$(dirname "$0")/.."
PGBIN=/usr/lib/postgresql/15/bin
DATA=/tmp/flmanager-pg
PORT=54329
pg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }

if [ ! -s "$DATA/PG_VERSION" ]; then
    mkdir -p "$DATA"
    [ "$(id -u)" = 0 ] && chown postgres "$DATA"
    pg "$PGBIN/initdb" -D "$DATA" -A trust -U postgres >/dev/null
fi
pg "$PGBIN/pg_ctl" -D "$DATA" status >/dev/null ||
    pg "$PGBIN/pg_ctl" -D "$DATA" -l "$DATA/log" -w -o "-p $PORT -k /tmp -c listen_addresses=127.0.0.1" start
export PGOPTIONS="-c client_min_messages=warning"
PSQL="psql -h 127.0.0.1 -p $PORT -U postgres -v ON_ERROR_STOP=1 -q"
$PSQL -d postgres -tAc "select 1 from pg_database where datname = 'flmanager'" | grep -q 1 ||
    $PSQL -d postgres -c "create database flmanager"
$PSQL -d flmanager -f stubs/NASA/eBook.sql -f src/FLManagerCore/DataLayer/FLManagerCore.sql
