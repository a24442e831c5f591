#!/usr/bin/env bash
# Test server: PostgreSQL on 127.0.0.1 with the database "workflowtest" and the ODBC DSN "WorkflowTest"
# that the tests' connection strings name (Provider=MSDASQL;Data Source=WorkflowTest).
set -euo pipefail
cluster=$(pg_lsclusters -h | awk 'NR==1 {print $1" "$2}')
pg_ctlcluster $cluster start 2>/dev/null || true
until pg_isready -q -h 127.0.0.1; do sleep 1; done
su postgres -c "psql -q -c \"DO \\\$\\\$ BEGIN IF NOT EXISTS (SELECT FROM pg_roles WHERE rolname = 'workflow') THEN CREATE ROLE workflow LOGIN PASSWORD 'workflow'; END IF; END \\\$\\\$;\""
su postgres -c "psql -tAc \"SELECT 1 FROM pg_database WHERE datname = 'workflowtest'\"" | grep -q 1 \
  || su postgres -c "createdb -O workflow workflowtest"
cat > /etc/odbc.ini <<'INI'
[WorkflowTest]
Driver = PostgreSQL Unicode
Servername = 127.0.0.1
Port = 5432
Database = workflowtest
Username = workflow
Password = workflow
INI
