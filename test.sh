#!/usr/bin/env bash
# Builds and tests the library against Azurite's table service, started here in memory and stopped after.
set -u
cd "$(dirname "$0")"
npm ci --no-audit --no-fund || exit 1
node_modules/.bin/azurite-table --inMemoryPersistence --silent &
azurite=$!
for _ in $(seq 60); do
    (exec 3<>/dev/tcp/127.0.0.1/10002) 2>/dev/null && break
    sleep 1
done
dotnet test src/VelraNex.Practices.EnterpriseLibrary/VelraNex.Practices.EnterpriseLibrary.Tests
code=$?
kill "$azurite"
exit $code
