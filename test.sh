#!/usr/bin/env bash
# Installs what the program and its tests need, starts MariaDB, loads the schema, builds and runs
# the tests (the form's tests on an Xvfb display).
set -euo pipefail
cd "$(dirname "$0")"

need=()
for p in mono-complete mariadb-server xvfb xauth; do
  dpkg -s "$p" >/dev/null 2>&1 || need+=("$p")
done
if [ ${#need[@]} -gt 0 ]; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y "${need[@]}"
fi

service mariadb start
mysql < src/schema.sql

xvfb-run -a dotnet test tests/RalreRio.Tests.csproj --blame-hang-timeout 2m
