#!/usr/bin/env bash
# Installs PostgreSQL if missing, starts it, creates the role and database of the host's .config
# and loads db/schema.sql (which resets the tables).
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v pg_ctlcluster >/dev/null; then
  apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql
fi
version=$(ls /usr/lib/postgresql | sort -n | tail -n 1)
pg_lsclusters -h | grep -q online || pg_ctlcluster "$version" main start
as_pg() { su postgres -c "psql -v ON_ERROR_STOP=1 -qAt $*"; }
as_pg "-c \"select 1 from pg_roles where rolname='alvavia'\"" | grep -q 1 ||
  as_pg "-c \"create role alvavia login password 'alvavia'\""
as_pg "-c \"select 1 from pg_database where datname='alvavia'\"" | grep -q 1 ||
  as_pg "-c \"create database alvavia owner alvavia\""
PGPASSWORD=alvavia psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U alvavia -d alvavia -f schema.sql
