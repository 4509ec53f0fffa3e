#!/usr/bin/env bash
# Builds and runs the example against a fresh example database; on a bare machine too, as root.
set -euo pipefail
cd "$(dirname "$0")/.."
. scripts/database.sh TrainingManagerExample example/BaseData.sql
dotnet build example -nologo -v q
xvfb-run -a mono example/bin/Debug/net48/Example.exe
